/*
 * Runs one zombie from spawn to death. Start turns Force into a push along y that Update applies
 * each frame, and a 0.1-second repeating timer fades the health bar, detects death and re-steers
 * with short linecast probes. Touching a wall trigger stops the zombie and starts a repeating
 * attack on that SandWall. Hits arrive through Hurt, and stuns and freezes arrive through OnDizzy
 * and OnSkillHurt, which share OnPause and OnContinue. Dead runs once when the timer sees HP at or
 * below zero, spawning effects and loot from the parent ZombiePool and updating the shared DLeve,
 * DJob and Dplayer counters.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class zombie : MonoBehaviour
{
    //僵尸的血量
    public float HP = 1f;
    public bool IsSpecial;
    //攻击的伤害
    public float Attack = 2f;
    public float coins = 5f;

    public bool DefalDead;
    public bool IsShake;
    public float Force = 0;
    public bool IsJump = false;
    public bool Angry = false;
    public bool Despair = false;

    public bool Reward;
    public int RewardNum;
    public GameObject RewardObj;

    /// <summary>
    /// Full health for the bar ratio; Awake copies HP, and Start raises it again when Despair
    /// doubles HP.
    /// </summary>
    private float MaxHp;
    /// <summary>
    /// Force saved by OnPause and restored by OnContinue.
    /// </summary>
    private Vector2 PauseMoveForce = Vector2.zero;
    private SpriteRenderer blood_bar_top;
    private SpriteRenderer blood_bar_down;
    private Color blood_bar_top_color;
    private Color blood_bar_down_color;
    private bool isdead;//僵尸是否死亡
    private bool isHurt;//僵尸是否伤害
    private Vector2 MoveForce;
    private Vector3 ZombieScale;
    private float OnAttackInterval = 1.2f;
    private float InitScaleX = 1.0f;


    private float AnimSpeed;
    private bool IsPause;
    private Color OrgColor;
    private bool IsRed;

    private Animator anim;
    private bool OnFreeze;
    private Vector2 zombiePos;
    private bool isCollided = false;//当前僵尸是否碰撞过，每碰撞一次走后本条件自动触发，解决僵尸左右转身造成的重复问题
    //僵尸死亡效果
    private GameObject DeadEffect;
    //僵尸受伤效果
    private GameObject HurtEffect;
    //僵尸获取金币效果
    private GameObject GoldEffect;
    //僵尸掉落的金币
    private GameObject FallGold;
    //眩晕
    private GameObject Dizzy;
    //激活条
    private bool BarIsView = false;
    //僵尸是否正在攻击
    private bool IsAttack = false;
    //临时透明度
    private float TempColorA;
    private Transform ZombieTran;
    private Transform BloodTopTran;
    private Transform BloodDownTran;
    private bool IsObstacle;
    private Vector2 FrontPos;
    private Vector2 LeftPos;
    private Vector2 RightPos;
    private GameObject SandWall;
    private ZombiePool Pool;
    private GameObject HurtObj = null;
    /// <summary>
    /// Ticks of InvokeTimer since the last RandomLoad.
    /// </summary>
    private float InvokeCount;
    /// <summary>
    /// Set while a light hit is cooling down, so further light hits are ignored until ATKDelay
    /// passes.
    /// </summary>
    private bool OnLightHurt;
    void Awake()
    {
        ZombieTran = transform;
        // Both bar sprites must exist at these child paths, or this line throws.
        blood_bar_top = ZombieTran.Find("zombie_blood_bar/zombie_blood_bar_1").GetComponent<SpriteRenderer>();
        blood_bar_down = ZombieTran.Find("zombie_blood_bar/zombie_blood_bar_2").GetComponent<SpriteRenderer>();

        //关闭两个血条//
        blood_bar_top.gameObject.SetActive(false);
        blood_bar_down.gameObject.SetActive(false);

        BloodTopTran = blood_bar_top.transform;
        BloodDownTran = blood_bar_down.transform;

        // The lower bar sits 1 unit beyond the zombie in z, while Hurt puts the top bar at the
        // zombie's own z, so the two bars never share a depth.
        Vector3 DownBarPos = BloodDownTran.position;
        DownBarPos.z = ZombieTran.position.z + 1.0f;
        BloodDownTran.position = DownBarPos;

        //获取最大血量
        MaxHp = HP;
        //记录左下角血条的颜色变量
        blood_bar_down_color = blood_bar_down.renderer.material.color;
        //设置左下角血条的颜色，将血条的透明度设置为0
        blood_bar_down.renderer.material.color = new Color(blood_bar_down_color.r, blood_bar_down_color.g, blood_bar_down_color.b, 0);
        //记录左上角血条的颜色变量
        blood_bar_top_color = blood_bar_top.renderer.material.color;
        //设置左上角血条的颜色，将血条的透明度设置为0
        blood_bar_top.renderer.material.color = new Color(blood_bar_top_color.r, blood_bar_top_color.g, blood_bar_top_color.b, 0);

        anim = GetComponent<Animator>();

        // Kept so OnContinue can restore the animator speed after a pause.
        AnimSpeed = anim.speed;
    }
    void Start()
    {
        // The zombie must be spawned under a ZombiePool, because its effects, sounds and coins
        // come from that pool.
        Pool = ZombieTran.parent.GetComponent<ZombiePool>();

        if (Angry)
        {
            ZombieTran.renderer.material.color = Color.red;
            // Example: Force -2 becomes -3 when Angry, or -1.4 with Despair, which also doubles HP
            // from 1 to 2; with both flags Force is scaled by 1.05 and the cyan tint wins.
            Force *= 1.5f;
        }
        if (Despair)
        {
            ZombieTran.renderer.material.color = Color.cyan;
            Force *= 0.7f;
            HP *= 2.0f;
            MaxHp = HP;
        }
        if (RewardNum > 0 && RewardObj != null && Reward)
        {
            // The player is still credited the coins, now RewardNum, in UnViewBloodBar, even
            // though Dead drops RewardObj instead of the coin text.
            coins = RewardNum;
        }
        MoveForce.x = 0;
        // Every zombie starts moving along y only; sideways movement appears only after
        // SmartFindLoad turns it.
        MoveForce.y = Force;
        InvokeRepeating("InvokeTimer", 0, .1f);


        //用于计算方向，设定初始方向
        if (ZombieTran.position.x > 0) InitScaleX = -1.0f;
        if (ZombieTran.position.x < 0) InitScaleX = 1.0f;
        ZombieScale = new Vector3(InitScaleX, 1, 1);
    }

    void Update()
    {

        // Any time scale below 1, slow motion included, stops both the turning and the pushing.
        if (Time.timeScale < 1) return;

        if (!MoveForce.Equals(Vector2.zero))
        {
            if (MoveForce.x > 0 || MoveForce.x < 0)
            {
                // Facing and animation change only on entering the side walk, not on every frame.
                if (!anim.GetBool("walk_side"))
                {
                    if (MoveForce.x < 0) ZombieScale.x = -1.0f;
                    if (MoveForce.x > 0) ZombieScale.x = 1.0f;
                    ZombieTran.localScale = ZombieScale;
                    anim.SetBool("walk_front", false);
                    anim.SetBool("walk_side", true);
                }
            }
            else if (MoveForce.y < 0 && !anim.GetBool("walk_front"))
            {
                ZombieScale.x = 1.0f;
                ZombieTran.localScale = ZombieScale;
                anim.SetBool("walk_side", false);
                anim.SetBool("walk_front", true);
            }

            rigidbody2D.AddForce(MoveForce);
        }
    }
    //每隔0.1秒执行一次,自调整血条和简易寻路系统
    void InvokeTimer()
    {
        // While the time scale is 0, nothing here runs and the count does not advance.
        if (Time.timeScale == 0) return;
        UnViewBloodBar();

        // RandomLoad first runs on the ninth tick (0.8 s after Start) and then on every eighth
        // tick, because the count restarts at 0 and is raised to 1 straight after.
        if (InvokeCount >= 8)
        {
            RandomLoad();
            InvokeCount = 0;
        }
        InvokeCount++;
    }
    //当僵尸无法到达边界时，能够自动调整方向
    void RandomLoad()
    {
        // Leaving the play area kills the zombie: x 5 or more while moving right, x -5 or less
        // while moving left, or y -3 or lower while moving along y. HP 0 makes the next tick run
        // Dead.
        if (MoveForce.x > 0)
        {
            if (ZombieTran.position.x >= 5)
            {
                HP = 0;
                return;
            }
        }
        if (MoveForce.x < 0)
        {
            if (ZombieTran.position.x <= -5)
            {
                HP = 0;
                return;
            }
        }
        if (!Mathf.Approximately(MoveForce.y, 0))
        {
            if (ZombieTran.position.y <= -3)
            {
                HP = 0;
                return;
            }
        }

        // Heading outward on its own half (left on the left, right on the right) always triggers a
        // turn attempt.
        if (MoveForce.x < 0)
        {
            if (ZombieTran.position.x < 0)
            {
                SmartFindLoad();
                return;
            }
        }

        if (MoveForce.x > 0)
        {
            if (ZombieTran.position.x > 0)
            {
                SmartFindLoad();
                return;
            }
        }
        // Otherwise there is a 6 in 100 chance: values 0 to 5 out of 0 to 99.
        int RandVal = Random.Range(0, 100);
        if (RandVal < 6)
        {
            SmartFindLoad();
        }
    }
    void Dead()
    {
        // isdead lets UnViewBloodBar call Dead only once, though HP stays at or below 0.
        isdead = true;
        MoveForce.x = 0;
        MoveForce.y = 0;

        if (!DefalDead)
        {
            DeadEffect = Pool.GetDead();
            Instantiate(DeadEffect, new Vector3(ZombieTran.position.x, ZombieTran.position.y, 90), ZombieTran.rotation);
        }
        else
        {
            Instantiate(Pool.FatZombieDead, new Vector3(ZombieTran.position.x, ZombieTran.position.y, 90), ZombieTran.rotation);
        }

        if (IsShake)
        {
            StartCoroutine(leveCamera.OnVibration(0));
        }
        else
        {
            StartCoroutine(Pool.PlayAudioZombie("Dead"));
        }

        GoldEffect = Pool.GetGoldEffect();
        FallGold = Pool.GetFallGold();
        Instantiate(GoldEffect, ZombieTran.position, ZombieTran.rotation);
        if (Reward && RewardNum > 0 && RewardObj != null)
        {
            Instantiate(RewardObj, new Vector2(ZombieTran.position.x, ZombieTran.position.y + .3f), ZombieTran.rotation);
        }
        else
        {
            // The text and rigid flag are written onto the pooled object before it is copied, so
            // the new instance takes them; coins 5 gives +5$.
            FallGold.GetComponent<fall_gold_coin>().str = "+" + coins + "$";
            FallGold.GetComponent<fall_gold_coin>().rigid = false;
            Instantiate(FallGold, new Vector2(ZombieTran.position.x + 3f, ZombieTran.position.y + 0.7f), ZombieTran.rotation);
        }

        // Destruction waits 0.1 s, but the counters below change at once.
        Destroy(gameObject, 0.1f);
        DLeve.LiveZombieNmb--; //存活的僵尸
        // The attacker count is lowered only if this zombie was attacking and the count is above
        // zero, so it cannot go negative here.
        if (IsAttack && DLeve.OnAttackNumb > 0) DLeve.OnAttackNumb--;//正在攻击的僵尸数目
        DJob.UpdateJobData(gameObject.name);
        DLeve.Batter++;//连劈数
    }
    void SmartFindLoad()
    {
        // isCollided limits turning to once per 0.2 s; leaving a background or Obstacle trigger
        // clears it sooner.
        if (isCollided) return;
        isCollided = true;
        StartCoroutine(RecoverCollided());
        //判断你是主线路，还是水平路线
        if (MoveForce.x > 0 || MoveForce.x < 0)
        {
            FrontPos = new Vector2(ZombieTran.position.x, ZombieTran.position.y - 0.5f);
            IsObstacle = Physics2D.Linecast(ZombieTran.position, FrontPos, 1 << LayerMask.NameToLayer("BackGroud"));
            if (IsObstacle) return;

            MoveForce.x = 0;
            MoveForce.y = Force;
            return;
        }
        if (MoveForce.y < 0)
        {
            // When moving along y, on the left half it probes 0.5 right and, if clear, takes x
            // -Force; on the right half it probes 0.5 left and takes x Force. With a negative
            // Force, each turn heads toward x 0, the way the probe looked. A zombie exactly at x 0
            // keeps going.
            if (ZombieTran.position.x < 0)
            {
                RightPos = new Vector2(ZombieTran.position.x + 0.5f, ZombieTran.position.y);
                IsObstacle = Physics2D.Linecast(ZombieTran.position, RightPos, 1 << LayerMask.NameToLayer("BackGroud"));
                if (IsObstacle) return;

                MoveForce.y = 0;
                MoveForce.x = Force * -1;
                return;
            }
            if (ZombieTran.position.x > 0)
            {
                LeftPos = new Vector2(ZombieTran.position.x - 0.5f, ZombieTran.position.y);
                IsObstacle = Physics2D.Linecast(ZombieTran.position, LeftPos, 1 << LayerMask.NameToLayer("BackGroud"));
                if (IsObstacle) return;

                MoveForce.y = 0;
                MoveForce.x = Force;
                return;
            }
        }

    }
    IEnumerator RecoverCollided()
    {
        yield return new WaitForSeconds(0.2f);
        isCollided = false;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "background" || col.tag == "Obstacle")
        {
            SmartFindLoad();
            return;
        }
        // Wall contact at y -1.6 or lower kills the zombie instead of starting an attack.
        if (col.tag == "wall")
        {
            SandWall = col.gameObject;
            //边缘距离
            if (ZombieTran.position.y <= -1.6f)
            {
                HP = 0;
                return;
            }
            // Counted as an attacker before checking which axis it was moving on.
            DLeve.OnAttackNumb++;

            // Zeroing the moving axis makes MoveForce zero, so Update stops pushing; hits then
            // repeat every 1.2 s after a 0.1 s delay.
            if (MoveForce.y != 0)
            {
                anim.SetBool("walk_front", false);
                anim.SetBool("attack_front", true);
                MoveForce.y = 0;
                IsAttack = true;
                InvokeRepeating("OnAttack", 0.1f, OnAttackInterval);
            }
            if (MoveForce.x != 0)
            {
                anim.SetBool("walk_side", false);
                anim.SetBool("attack_side", true);
                MoveForce.x = 0;
                IsAttack = true;
                InvokeRepeating("OnAttack", 0.1f, OnAttackInterval);
            }
        }
        else if (col.tag == "zombie")
        {
            // When this zombie is higher on screen and not already deeper, its z moves 0.01 past
            // the other's, so the lower zombie keeps the smaller z. Example: this one at y -0.5, z
            // 5 meeting one at y -1, z 5 moves to z 5.01.
            float PosZ = col.gameObject.transform.localPosition.z;
            float PosY = col.gameObject.transform.localPosition.y;
            Vector3 pos = ZombieTran.localPosition;
            if (pos.y > PosY && pos.z <= PosZ)
            {
                ZombieTran.localPosition = new Vector3(pos.x, pos.y, PosZ + 0.01f);
            }
        }

    }
    void OnTriggerExit2D(Collider2D col)
    {
        // Leaving a background or Obstacle ends the attack state and lets SmartFindLoad run again
        // at once.
        if (col.tag == "background" || col.tag == "Obstacle")
        {
            IsAttack = false;//退出僵尸攻击状态
            isCollided = false;
        }
    }

    //持续攻击
    void OnAttack()
    {

        // Once HP is spent the repetition is cancelled, but this last call still deals Attack to
        // the wall.
        if (HP <= 0) CancelInvoke("OnAttack");
        SandWall.GetComponent<SandWall>().OnHurt(Attack);
    }

    /// <summary>
    /// 僵尸受到伤害
    /// val为伤害值
    /// Rota为特效旋转
    /// </summary>
    public void Hurt(float val, Quaternion Rota, bool IsLight = false, float ATKDelay = 0)
    {
        // Light hits are ignored for ATKDelay seconds after one lands; other hits have no such
        // limit.
        if (IsLight)
        {
            if (OnLightHurt) return;
            OnLightHurt = true;
            StartCoroutine(EndOnLightHurt(ATKDelay));
        }
        // The hit effect is created once and parented to the zombie, then only shown and hidden;
        // its animator stays frozen at speed 0 while idle.
        if (HurtObj == null)
        {
            HurtEffect = Pool.GetHurt();
            Vector3 pos = ZombieTran.position;
            pos.y += 0.2f;
            pos.x -= 0.2f;
            HurtObj = Instantiate(HurtEffect, pos, Quaternion.Euler(0, 0, 0)) as GameObject;
            HurtObj.transform.parent = ZombieTran;
            HurtObj.GetComponent<Animator>().speed = 0;
            HurtObj.SetActive(false);
        }
        //转身判断
        //贴图的旋转方向
        if (IsJump)
        {
            // A jumping zombie's first hit only makes it hop through ZombieJump and deals no
            // damage; IsJump is used up, so later hits land normally.
            IsJump = false;
            isHurt = true;
            ZombieJump();
            return;
        }
        // Visual feedback is held off by isHurt for 0.4 s (EndHurt), but HP drops on every hit
        // that passes the checks above.
        if (HP > 0 && !isHurt)
        {
            isHurt = true;
            StartCoroutine(Pool.PlayAudioZombie("Hurt"));
            StartCoroutine(EndHurt());
            if (ZombieTran.position.x > 0)
            {
                // On the right half, when facing left, the effect's euler angles are negated to
                // mirror it.
                if (ZombieTran.localScale.x < 0) Rota.eulerAngles *= -1;
            }

            HurtObj.SetActive(true);
            if (ZombieTran.position.x > 0)
            {
                HurtObj.transform.position = new Vector2(ZombieTran.position.x + 0.2f, ZombieTran.position.y + 0.2f);
            }
            HurtObj.GetComponent<Animator>().speed = 1f;
            HurtObj.GetComponent<Animator>().SetTrigger("stop");
            HurtObj.transform.rotation = Rota;

            ViewBloodBar();

            float MaxBarScaleX = BloodDownTran.localScale.x;
            // The bar uses HP from before this hit. Example: HP 1 of MaxHp 2 gives a top bar half
            // the lower bar's width, shifted 0.075 left because scaling shrinks it around its
            // centre.
            BloodTopTran.localScale = new Vector2((HP / MaxHp) * MaxBarScaleX, 1);
            //需要调整血条的位置，
            //血条默认原点在血条的中心位置

            float x = BloodDownTran.position.x;
            float y = BloodDownTran.position.y;

            x = x - (1 - (HP / MaxHp)) * 0.15f;

            BloodTopTran.position = new Vector3(x, y, ZombieTran.position.z);
        }

        HP = HP - val;
    }
    void ZombieJump()
    {

        // An attacking zombie does not jump; isHurt is reset because Hurt set it.
        if (IsAttack)
        {
            isHurt = false;
            return;
        }
        Vector3 pos = ZombieTran.localPosition;
        float randx = 0;
        // Example: on the left side randx -0.6 gives local position (-0.6, -1.3); on the right,
        // 0.4 gives (0.4, -1.2). z is kept, and x exactly 0 uses the right-side range.
        if (pos.x < 0)
        {
            randx = Random.Range(-0.8f, 0);
            pos.x = randx;
            pos.y = -1 + randx * 0.5f;
        }
        else
        {
            randx = Random.Range(0, 0.5f);
            pos.x = randx;
            pos.y = -1 + randx * -0.5f;
        }
        ZombieTran.localPosition = pos;
        isHurt = false;
    }
    /// <summary>
    /// 实时减少血条
    /// </summary>
    void UnViewBloodBar()
    {

        // Death is detected here on the timer, not when HP drops; the player gets floor(coins), so
        // 5.9 gives 5.
        if (HP <= 0 && !isdead)
        {
            Dead();
            Dplayer.PlayerLocalData.GoldCoin += Mathf.FloorToInt(coins);
            return;
        }
        if (BarIsView)
        {
            // Alpha falls by 0.05 per 0.1 s tick, so a fully shown bar fades over about 2 s and is
            // then hidden.
            if (TempColorA > 0)
            {
                TempColorA -= 0.05f;
                blood_bar_down.renderer.material.color = new Color(blood_bar_down_color.r, blood_bar_down_color.g, blood_bar_down_color.b, TempColorA);
                blood_bar_top.renderer.material.color = new Color(blood_bar_top_color.r, blood_bar_top_color.g, blood_bar_top_color.b, TempColorA);
            }
            else
            {
                BarIsView = false;
                blood_bar_top.gameObject.SetActive(false);
                blood_bar_down.gameObject.SetActive(false);
                TempColorA = 0;
            }
        }
    }
    void ViewBloodBar()
    {
        BarIsView = true;
        blood_bar_top.gameObject.SetActive(true);
        blood_bar_down.gameObject.SetActive(true);

        //设置左下角血条的颜色，将血条的透明度设置为1
        blood_bar_down.renderer.material.color = new Color(blood_bar_down_color.r, blood_bar_down_color.g, blood_bar_down_color.b, 1);
        //设置左上角血条的颜色，将血条的透明度设置为1
        blood_bar_top.renderer.material.color = new Color(blood_bar_top_color.r, blood_bar_top_color.g, blood_bar_top_color.b, 1);
        // Each hit restarts the fade from full opacity.
        TempColorA = 1;
    }
    public void OnSkillHurt(float PauseTime)
    {
        // A second freeze during one is ignored, so the first freeze's timer decides when it ends.
        if (OnFreeze) return;
        OnFreeze = true;
        // A stunned zombie is already paused; pausing again would save its zero force.
        if (!IsPause) OnPause();
        StartCoroutine(RecoverSkillHurt(PauseTime));
    }
    IEnumerator RecoverSkillHurt(float PauseTime)
    {
        yield return new WaitForSeconds(PauseTime);
        OnFreeze = false;
        // RecoverDizzy does not resume while frozen, so a stun overlapped by a freeze ends here.
        if (IsPause) OnContinue();
    }
    void OnRed()
    {
        // The guard stops a second OnRed from saving red as the original colour.
        if (IsRed) return;
        IsRed = true;
        OrgColor = ZombieTran.renderer.material.color;
        ZombieTran.renderer.material.color = Color.red;
    }
    void RecoverColor()
    {
        IsRed = false;
        ZombieTran.renderer.material.color = OrgColor;
    }
    void OnContinue()
    {
        IsPause = false;
        anim.speed = AnimSpeed;
        MoveForce.x = PauseMoveForce.x;
        MoveForce.y = PauseMoveForce.y;
        // Attacking resumes with the same 0.1 s delay and 1.2 s period.
        if (IsAttack) InvokeRepeating("OnAttack", 0.1f, OnAttackInterval);
    }
    public void OnDizzy()
    {
        // Only a zombie that is not frozen, paused or set to jump can be stunned.
        if (!OnFreeze && !IsPause && !IsJump)
        {
            OnPause();
            Dizzy = Pool.GetDizzy();
            Vector3 FXpos = ZombieTran.position;
            FXpos.y += 0.4f;   //特效的Y轴偏移量
            // DizzyTime is written on the pooled object before copying, and matches the 2 s wait
            // in RecoverDizzy.
            Dizzy.GetComponent<ZombieDizzy>().DizzyTime = 2f;
            GameObject dizzy = Instantiate(Dizzy, FXpos, ZombieTran.rotation) as GameObject;
            dizzy.transform.parent = transform;
            StartCoroutine(RecoverDizzy());
        }
    }
    IEnumerator RecoverDizzy()
    {
        yield return new WaitForSeconds(2f);
        // If a freeze began during the stun, its RecoverSkillHurt resumes the zombie instead.
        if (!OnFreeze) OnContinue();

    }
    void OnPause()
    {
        IsPause = true;
        // AnimSpeed is read again here, so OnContinue restores whatever speed the animator had at
        // the pause.
        AnimSpeed = anim.speed;
        anim.speed = 0;
        PauseMoveForce.x = MoveForce.x;
        PauseMoveForce.y = MoveForce.y;
        MoveForce.x = 0;
        MoveForce.y = 0;
        // Stops the attack; OnContinue restarts it if IsAttack is still set.
        if (IsAttack) CancelInvoke("OnAttack");
    }
    IEnumerator EndHurt()
    {
        // The red tint and hit effect last 0.4 s, then isHurt clears so the next hit shows
        // feedback again.
        OnRed();
        yield return new WaitForSeconds(0.4f);
        HurtObj.GetComponent<Animator>().speed = 0;
        HurtObj.SetActive(false);
        RecoverColor();
        isHurt = false;
    }
    IEnumerator EndOnLightHurt(float ATKDelay)
    {
        yield return new WaitForSeconds(ATKDelay);
        OnLightHurt = false;
    }
}
