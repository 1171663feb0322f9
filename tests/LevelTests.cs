/*
 * Exercises the core of a level. It covers loading guns with their skill bonuses, the map, the
 * wall and the back attack; wave spawning and the progress bar; zombie walking, attacks, freezing,
 * stunning and death; bullets and special guns; switching guns; health and combo displays; and
 * victory grading, defeat and revival. Tests use LeveTest helpers to own guns, set skill levels,
 * load a level and spawn zombies, then step frames with Host.Frame. They read level state from
 * DLeve, player data from Dplayer, and UI through scene paths. Loops capped at a frame count wait
 * for an event and leave any failure to the assertion that follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the level: its start, waves, zombies, shooting, changing guns, health and
/// combo, victory, defeat and revival.</summary>
public class LevelTests : LeveTest
{
    [Fact]
    public void TheLevelLoadsGunsWithSkillsTheLevelDataTheMapAndTheWall()
    {
        // m870p is owned and active, with Crit 1, Hurt 2 and BackAttack 1 set before the level
        // loads.
        Own("gun_m870p");
        DGun.SetActiveGunName("gun_m870p");
        Skill("Crit", 1);
        Skill("Hurt", 2);
        Skill("BackAttack", 1);
        LoadLeve(3, 2, waves: false);
        // LoadGuns[1] is the m870p, loaded after gun_ump. Its six stats are checked after skills
        // apply, and gun_ump's Crit is expected to stay 0.
        gun m870 = leveCamera.LoadGuns[1].GetComponent<gun>();
        Assert.Equal(2, leveCamera.LoadGunCount);
        Assert.Equal(new[] { 3f, 8f, 5f, 0.5f, 15f, 20f }, new[] { m870.minus_coin, m870.speed, m870.Attack, m870.delayTime, m870.Crit, m870.Dizziness });
        Assert.Equal(0f, leveCamera.LoadGuns[0].GetComponent<gun>().Crit);
        Assert.Equal("gun_m870p(Clone)", leveCamera.ActiveGun.name);
        Assert.Equal("hero", leveCamera.ActiveGun.transform.parent.name);
        // This level's wall starts with 450 as both initial and current health.
        Assert.Equal(450f, DLeve.PlayInitHp);
        Assert.Equal(450f, DLeve.PlayHp);
        Assert.Equal(3, DLeve.DataLeve.Leve.Length);
        Assert.NotNull(GameObject.Find("Background/Map2(Clone)"));
        Assert.Equal(10f, GameObject.Find("Background/Shade").transform.position.z);
        Assert.NotNull(GameObject.Find("Wall/sand_wall_2(Clone)"));
        // Back attack at skill level 1: 2.5 damage, interval 1.5 and rate 0.25.
        BackAttack back = GameObject.Find("Wall/BackAttack(Clone)").GetComponent<BackAttack>();
        Assert.Equal(new[] { 2.5f, 1.5f, 0.25f }, new[] { back.AttackVal, back.Interval, back.AttackRate });

        // Over 95 frames the zombie takes one or two back-attack hits: 100 - 2.5 = 97.5, or 100 -
        // 5 = 95.
        zombie z = Zombie(new Vector3(0, 0.5f), hp: 100, force: 0);
        Host.Frame(95);
        Assert.Contains(z.HP, new[] { 97.5f, 95f });
    }

    [Fact]
    public void AWeakWallIsTheFirstTierAndHasNoBackAttackWithoutTheSkill()
    {
        // With no skills, the wall is the first tier sand_wall_0, there is no BackAttack, and the
        // active gun is the default gun_ump.
        LoadLeve(0, waves: false);
        Assert.NotNull(GameObject.Find("Wall/sand_wall_0(Clone)"));
        Assert.Null(GameObject.Find("Wall/BackAttack(Clone)"));
        Assert.Equal("gun_ump(Clone)", leveCamera.ActiveGun.name);
    }

    [Fact]
    public void WavesStartWhenTheFieldIsClearAndSpawnZombiesWithTheirStats()
    {
        // With waves on, one frame in, round 1 is displayed, ExportPool has 3 children, and 7 to 9
        // zombies are planned.
        LoadLeve(0);
        Host.Frame();
        Assert.True(GameObject.Find("stRound(Clone)").transform.Find("num_1").gameObject.activeSelf);
        Assert.Equal(3, GameObject.Find("camera/mapRes/ExportPool").transform.childCount);
        Assert.InRange(DLeve.WillCreateNumb, 7, 9);
        // After 65 more frames 3 zombies exist, the first a zombie_normal with HP 6, Attack 2,
        // Force -3 and 2 coins near y 3. Progress follows the planned count: bar = 1 - 3/planned
        // and card x = 180·3/planned - 90, so 9 planned gives 0.667 and -30.
        Host.Frame(65);
        zombie first = Zombies().First();
        Assert.Equal("zombie_normal", first.name);
        Assert.Equal(new[] { 6f, 2f, -3f, 2f }, new[] { first.HP, first.Attack, first.Force, first.coins });
        Assert.Equal(3f, first.transform.position.y, 1);
        Assert.Equal(3, DLeve.CreatedNumb);
        Assert.Equal(1 - 3f / DLeve.WillCreateNumb, Find<UISprite>("Progress/Bar").fillAmount, 3);
        Assert.Equal(180f * 3 / DLeve.WillCreateNumb - 90, Find<Transform>("Progress/Card").localPosition.x, 3);

        // Waits up to 600 frames for the whole first wave, then 200 more; no Warning may appear
        // while zombies still live.
        int firstWave = DLeve.LeveZombieTotall;
        for (int i = 0; i < 600 && DLeve.CreatedNumb < firstWave; i++) Host.Frame();
        Host.Frame(200);
        Assert.Equal(firstWave, DLeve.CreatedNumb);
        Assert.Null(GameObject.Find("Warning(Clone)"));
        // Hurting every zombie for 100 clears the field. Within 40 frames Warning appears, the
        // next wave adds 4 to 6 zombies, and a zombie_fast is among them.
        foreach (zombie z in Zombies()) z.Hurt(100, Quaternion.identity);
        Host.Frame(40);
        Assert.NotNull(GameObject.Find("Warning(Clone)"));
        Assert.InRange(DLeve.LeveZombieTotall - firstWave, 4, 6);
        Host.Frame(200);
        Assert.Contains(Zombies(), z => z.name == "zombie_fast");

        // The level is reloaded with a zombie_fast entry added to its first wave and InitMap
        // enabled by hand. After 400 frames ExportPool is empty and every planned zombie has
        // spawned.
        LoadLeve(0, waves: false);
        DLeve.DataLeve.Leve[0].Zombie = new[] { DLeve.DataLeve.Leve[0].Zombie[0], new LeveZombie { Name = "zombie_fast" } };
        GameObject.Find("camera/mapRes").GetComponent<InitMap>().enabled = true;
        Host.Frame(400);
        Assert.Equal(0, GameObject.Find("camera/mapRes/ExportPool").transform.childCount);
        Assert.Equal(DLeve.LeveZombieTotall, DLeve.CreatedNumb);
    }

    [Fact]
    public void AZombieWalksToTheWallAndHurtsIt()
    {
        LoadLeve(0, waves: false);
        zombie z = Zombie(new Vector3(0.5f, -0.5f));
        // Waits up to 300 frames while health stays at 150, the full health here, for the first
        // hit.
        for (int i = 0; i < 300 && DLeve.PlayHp == 150; i++) Host.Frame();
        Animator anim = z.GetComponent<Animator>();
        // The first hit sets an attack animation flag, takes 2 health (150 to 148) and sets the
        // wall's red channel to 0.5.
        Assert.True(anim.GetBool("attack_front") || anim.GetBool("attack_side"));
        Assert.Equal(148f, DLeve.PlayHp);
        Renderer wall = GameObject.Find("Wall/sand_wall_0(Clone)").GetComponent<Renderer>();
        Assert.Equal(0.5f, wall.material.color.r);
        Host.Frame();
        // HelpMe shows a frame later. 40 frames on, the wall is white again and HelpMe is gone; 40
        // more frames bring a second hit, leaving 146.
        Assert.True(GameObject.Find("Injury/HelpMe").activeSelf);
        Host.Frame(40);
        Assert.Equal(Color.white, wall.material.color);
        Assert.Null(GameObject.Find("Injury/HelpMe"));
        Host.Frame(40);
        Assert.Equal(146f, DLeve.PlayHp);
    }

    [Fact]
    public void TheDodgeSkillLetsSomeHitsMiss()
    {
        // Dodge at level 3. If all 200 hits of 0.5 landed, health would fall by 100 to 50;
        // expecting 51 to 99 means between 2 and 98 of the hits miss. The Dodge sprite is also
        // shown.
        Skill("Dodge", 3);
        LoadLeve(0, waves: false);
        Host.Frame();
        SandWall wall = GameObject.Find("Wall/sand_wall_0(Clone)").GetComponent<SandWall>();
        for (int i = 0; i < 200; i++) wall.OnHurt(0.5f);
        Assert.InRange(DLeve.PlayHp, 51f, 99f);
        Assert.True(wall.transform.Find("Dodge").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void ZombiesFreezeStunJumpAndDieWithGoldTaskAndCombo()
    {
        LoadLeve(0, waves: false);
        // LiveZombieNmb is set to 2 to count the two zombies spawned below.
        DLeve.LiveZombieNmb = 2;
        Touch(3, -3);
        zombie frozen = Zombie(new Vector3(-1, 2)), dizzy = Zombie(new Vector3(1, 2));
        Host.Frame(30);
        // frozen gets skill damage 1 and dizzy is stunned. After 40 frames positions are recorded
        // and dizzy carries dizzy(Clone). frozen's y holds for 10 frames, and both zombies move
        // again by the later checks.
        frozen.OnSkillHurt(1);
        dizzy.OnDizzy();
        Host.Frame(40);
        Vector3 at = frozen.transform.position, dizzyAt = dizzy.transform.position;
        Assert.NotNull(dizzy.transform.Find("dizzy(Clone)"));
        Host.Frame(10);
        Assert.Equal(at.y, frozen.transform.position.y, 2);
        Host.Frame(60);
        Assert.True((frozen.transform.position - at).sqrMagnitude > 0.01f);
        Host.Frame(60);
        Assert.True((dizzy.transform.position - dizzyAt).sqrMagnitude > 0.01f);

        // With IsJump set, a hit of 1 pushes frozen so that x is between -0.8 and 0 and y = -1 +
        // x/2, and leaves it at 6 HP.
        frozen.IsJump = true;
        frozen.Hurt(1, Quaternion.identity);
        Assert.InRange(frozen.transform.localPosition.x, -0.8f, 0);
        Assert.Equal(-1 + frozen.transform.localPosition.x / 2, frozen.transform.localPosition.y, 3);
        Assert.Equal(6f, frozen.HP);

        // Hits of 6 and 7 kill both zombies. Gold reaches 2004, the live count drops to 0, the
        // combo Batter is 2, Job_0 is 2, and a falling coin appears.
        frozen.Hurt(6, Quaternion.identity);
        dizzy.Hurt(7, Quaternion.identity);
        Host.Frame(15);
        Assert.Empty(Zombies());
        Assert.Equal(2004, Dplayer.PlayerLocalData.GoldCoin);
        Assert.Equal(0, DLeve.LiveZombieNmb);
        Assert.Equal(2, DLeve.Batter);
        Assert.Equal(2, DJob.JobData.Job_0);
        Assert.NotNull(GameObject.Find("fall_coin(Clone)"));

        // A zombie both stunned and hit by skill damage is expected to be moving again 180 frames
        // after spawning.
        zombie both = Zombie(new Vector3(0, 2));
        Host.Frame(30);
        both.OnDizzy();
        both.OnSkillHurt(0.5f);
        Host.Frame(130);
        at = both.transform.position;
        Host.Frame(20);
        Assert.True((both.transform.position - at).sqrMagnitude > 0.01f);
    }

    [Fact]
    public void AZombieTurnsAtAnObstacleAndDiesPastTheEdge()
    {
        LoadLeve(0, waves: false);
        // An Obstacle-tagged collider sits under the zombie's path. Within 300 frames the zombie
        // turns to walk sideways, and 30 frames later its x velocity is above 0.3.
        var obstacle = new GameObject("Rock") { tag = "Obstacle" };
        obstacle.AddComponent<BoxCollider2D>();
        obstacle.transform.position = new Vector3(-1, 0.5f);
        zombie z = Zombie(new Vector3(-1, 1.6f));
        for (int i = 0; i < 300 && !z.GetComponent<Animator>().GetBool("walk_side"); i++) Host.Frame();
        Host.Frame(30);
        Assert.True(z.rigidbody2D.velocity.x > 0.3f);
        Assert.True(z.GetComponent<Animator>().GetBool("walk_side"));

        // A zombie with force -6 near the right edge is destroyed within 120 frames; the loop
        // stops early once the destroyed object converts to false.
        zombie gone = Zombie(new Vector3(4.5f, -2.6f), force: -6);
        for (int i = 0; i < 120 && gone; i++) Host.Frame();
        Assert.False(gone);
    }

    [Fact]
    public void TheGunFiresAtTheTouchChargesGoldAndKillsTheZombie()
    {
        LoadLeve(0, waves: false);
        zombie z = Zombie(new Vector3(-0.16f, 2), force: 0);
        // Touching the zombie's own position fires until it dies within 120 frames. The shots
        // leave gold between 1990 and 1999, and the Player's z rotation is about 4.57.
        Touch(-0.16f, 2);
        for (int i = 0; i < 120 && z; i++) Host.Frame();
        Assert.False(z);
        Assert.InRange(Dplayer.PlayerLocalData.GoldCoin, 1990, 1999);
        Assert.Equal(4.57f, GameObject.Find("Player").transform.rotation.eulerAngles.z, 1);
        Touch(2, 1);
        Host.Frame(30);
        Assert.True(GameObject.Find("Player").transform.rotation.eulerAngles.z < -30);
        // Releasing the touch leaves the combo Batter at 0.
        Input.SetMouseButton(0, false);
        Host.Frame(2);
        Assert.Equal(0, DLeve.Batter);
    }

    /// <summary>
    /// Spawns the bullet prefab at a point with attack 1 and the given crit, stun, pierce and blast
    /// values, and sets the crit effect prefab.
    /// </summary>
    static bullet Shot(Vector3 at, float crit = 0, float dizziness = 0, float penetrate = 0, float blow = 0)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/bullet");
        var b = ((GameObject)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<bullet>();
        b.Atk = 1;
        b.Crit = crit;
        b.Dizziness = dizziness;
        b.Penetrate = penetrate;
        b.BlowRadius = blow;
        b.CritObj = Resources.Load<GameObject>("Prefabs/Crit");
        return b;
    }

    [Fact]
    public void BulletsCritStunPierceBlastAndStopAtObstacles()
    {
        LoadLeve(0, waves: false);
        zombie a = Zombie(new Vector3(-2, 2), 50, 0), b = Zombie(new Vector3(0, 2), 50, 0), c = Zombie(new Vector3(2, 2), 50, 0), d = Zombie(new Vector3(2.5f, 2), 50, 0);
        Host.Frame();
        // Each bullet is spawned on its zombie. The crit bullet takes a from 50 to 48 and leaves a
        // Crit effect. The stun-and-pierce bullet leaves dizzy(Clone) on b and still exists. The
        // blast takes c to 48 and d, 0.5 away inside blast radius 1, to 49.
        bullet crit = Shot(new Vector3(-2, 2), crit: 100), stun = Shot(new Vector3(0, 2), dizziness: 100, penetrate: 100), blast = Shot(new Vector3(2, 2), blow: 1);
        Host.Frame();
        Assert.Equal(48f, a.HP);
        Assert.NotNull(GameObject.Find("Crit(Clone)"));
        Assert.NotNull(b.transform.Find("dizzy(Clone)"));
        Assert.True(stun);
        Assert.Equal(48f, c.HP);
        Assert.Equal(49f, d.HP);
        Host.Frame();
        // The crit bullet is gone one frame later.
        Assert.False(crit);

        // A bullet spawned on an Obstacle at (0, -5) is destroyed within 3 frames, with an
        // explosion effect and the obstacle_hit sound.
        var rock = new GameObject("Rock") { tag = "Obstacle" };
        rock.AddComponent<BoxCollider2D>().transform.position = new Vector3(0, -5);
        rock.AddComponent<Obstacle>();
        bullet stopped = Shot(new Vector3(0, -5));
        Host.Frame(3);
        Assert.False(stopped);
        Assert.NotNull(GameObject.Find("obstacle_explode(Clone)"));
        Assert.Contains("obstacle_hit", Host.Sounds);
    }

    [Fact]
    public void TheBarrelGunAndTheBeamGunHurtZombies()
    {
        Own("gun_bazooka", "gun_laser");
        DGun.SetActiveGunName("gun_bazooka");
        LoadLeve(0, waves: false);
        InitMap map = GameObject.Find("camera/mapRes").GetComponent<InitMap>();
        // The map's own_gold and Cost_gold are set directly so the charge per bazooka shot can be
        // traced.
        map.own_gold = 100;
        map.Cost_gold = 10;
        zombie near = Zombie(new Vector3(-0.1f, -0.9f), 100, 0);
        Touch(0, 2);
        Host.Frame(4);
        // Four frames in, the near zombie has lost 40, own_gold is 100 - 10 = 90, and player gold
        // is 2000 - 10 = 1990.
        Assert.Equal(60f, near.HP);
        Assert.Equal(90, map.own_gold);
        Assert.Equal(1990, Dplayer.PlayerLocalData.GoldCoin);
        Host.Frame(30);

        Input.SetMouseButton(0, false);
        // LeftButton switches to gun_laser. Over 61 frames the beam must take between 16 and 48
        // from the far zombie, the bounds written as 4·4 and 6·8.
        Click(GameObject.Find("Left/LeftButton").transform);
        Host.Frame();
        Assert.Equal("gun_laser(Clone)", leveCamera.ActiveGun.name);
        zombie far = Zombie(new Vector3(-0.16f, 3), 100, 0);
        Touch(0, 2);
        Host.Frame(61);
        Assert.InRange(far.HP, 100 - 6 * 8f, 100 - 4 * 4f);
        Assert.Contains("laser", Host.Sounds);

        // With gold set to 0 the coin shop opens; after the Gold&600 answer, continued firing
        // lowers gold again.
        Dplayer.PlayerLocalData.GoldCoin = 0;
        Host.Frame(20);
        Click(GameObject.Find("Dialogue/BuyCoinDialogue/BuyCoinButton").transform);
        GameObject.Find("Mall").SendMessage("AndroidCallBack", "Gold&600");
        int paid = Dplayer.PlayerLocalData.GoldCoin;
        Host.Frame(20);
        Assert.True(Dplayer.PlayerLocalData.GoldCoin < paid);
    }

    [Fact]
    public void OutOfGoldTheCoinShopPausesAndCloseGoesBackToTheDefaultGun()
    {
        Own("gun_m870p");
        DGun.SetActiveGunName("gun_m870p");
        // m870p is active with only 2 gold, so the first shot opens BuyCoinDialogue and pauses
        // time.
        Dplayer.PlayerLocalData.GoldCoin = 2;
        Dplayer.UpdataPlayerData();
        LoadLeve(0, waves: false);
        Touch(0, 2);
        Host.Frame(4);
        GameObject dialogue = GameObject.Find("Anchor/Panel/Dialogue/BuyCoinDialogue");
        Assert.Equal(0, Time.timeScale);
        Click(dialogue.transform.Find("BuyCoinButton"));
        // The order is 600 Gold with IsBuyCoin set, and the dialogue stays open while no answer
        // arrives.
        Assert.Equal("OnOrder(600,Gold,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Assert.True(GameObject.Find("Mall").GetComponent<LeveMall>().IsBuyCoin);
        Input.SetMouseButton(0, false);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Dialogue/BuyCoinDialogue"));
        // Close resumes time and falls back to gun_ump, icon included.
        Click(dialogue.transform.Find("CloseButton"));
        Host.Frame();
        Assert.Null(GameObject.Find("Dialogue/BuyCoinDialogue"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("gun_ump(Clone)", leveCamera.ActiveGun.name);
        Assert.Equal("gun_ump_icon", Find<UISprite>("Right/GunIcon").spriteName);
    }

    [Fact]
    public void ButtonsAndArrowsSwapTheActiveGun()
    {
        Own("gun_m870p", "gun_gatling");
        LoadLeve(0, waves: false);
        // With gun_ump active, LeftButton makes m870p active and saves it as the active gun name.
        // Two RightButton clicks end on gatling and write 0 to GameGuideGun.
        Assert.Equal("gun_ump_icon", Find<UISprite>("Right/GunIcon").spriteName);
        Click(GameObject.Find("Left/LeftButton").transform);
        Assert.Equal("gun_m870p_icon", Find<UISprite>("Right/GunIcon").spriteName);
        Assert.Equal("gun_m870p", DGun.GetActiveGunName());
        Click(GameObject.Find("Right/RightButton").transform);
        Click(GameObject.Find("Right/RightButton").transform);
        Host.Frame();
        Assert.Equal("gun_gatling(Clone)", leveCamera.ActiveGun.name);
        Assert.Equal(0, PlayerPrefs.GetInt("GameGuideGun", 1));

        // The arrow press sprites are created by name. The Next arrow at (2, -2.5) moves from
        // gatling to m870p and lights right_arrow_press; after release, a second touch moves on to
        // gatling.
        foreach (string press in new[] { "right_arrow_press", "left_arrow_press" }) new GameObject(press).AddComponent<SpriteRenderer>();
        var next = new GameObject("Next");
        next.transform.position = new Vector3(2, -2.5f);
        next.AddComponent<arrow>().Next = true;
        Host.Frame();
        Touch(2, -2.5f);
        Host.Frame(3);
        Assert.Equal("gun_m870p(Clone)", leveCamera.ActiveGun.name);
        Assert.True(GameObject.Find("right_arrow_press").GetComponent<SpriteRenderer>().enabled);
        Input.SetMouseButton(0, false);
        Host.Frame();
        Touch(2, -2.5f);
        Host.Frame();
        Assert.Equal("gun_gatling(Clone)", leveCamera.ActiveGun.name);
    }

    [Fact]
    public void ArrowsFromTheLastGunWrapOnTheLoadedGunsOnly()
    {
        // Loaded guns are gun_ump, double_barrel and gatling, with gatling active. One Next and
        // one Prev arrow are placed at x 2 and -2.
        Own("gun_double_barrel", "gun_gatling");
        DGun.SetActiveGunName("gun_gatling");
        LoadLeve(0, waves: false);
        foreach (string press in new[] { "right_arrow_press", "left_arrow_press" }) new GameObject(press).AddComponent<SpriteRenderer>();
        foreach (bool next in new[] { true, false })
        {
            var a = new GameObject("Arrow").AddComponent<arrow>();
            a.transform.position = new Vector3(next ? 2 : -2, -2.5f);
            a.Next = next;
            a.Prev = !next;
        }
        Host.Frame();
        // Touches an arrow, runs a frame, releases, runs a frame, and returns the active gun's
        // name without "(Clone)".
        string Press(float x)
        {
            Touch(x, -2.5f);
            Host.Frame();
            Input.SetMouseButton(0, false);
            Host.Frame();
            return leveCamera.ActiveGun.name.Replace("(Clone)", "");
        }
        // Four Next presses from gatling wrap around the three loaded guns; the Prev sequence then
        // starts from gun_ump.
        Assert.Equal(new[] { "gun_ump", "gun_double_barrel", "gun_gatling", "gun_ump" }, new[] { Press(2), Press(2), Press(2), Press(2) });
        Assert.Equal(new[] { "gun_double_barrel", "gun_ump", "gun_gatling", "gun_double_barrel" }, new[] { Press(-2), Press(-2), Press(-2), Press(-2) });
    }

    [Fact]
    public void ButtonsStepFromTheActiveGunWhenItIsTheLast()
    {
        // With bazooka active, RightButton makes laser active, and two LeftButton clicks end on
        // gun_ump.
        Own("gun_laser", "gun_bazooka");
        DGun.SetActiveGunName("gun_bazooka");
        LoadLeve(0, waves: false);
        Click(GameObject.Find("Right/RightButton").transform);
        Host.Frame();
        Assert.Equal("gun_laser", DGun.GetActiveGunName());
        Click(GameObject.Find("Left/LeftButton").transform);
        Click(GameObject.Find("Left/LeftButton").transform);
        Host.Frame();
        Assert.Equal("gun_ump", DGun.GetActiveGunName());
    }

    [Fact]
    public void HealthBarHintTitleAndComboFollowTheLevel()
    {
        LoadLeve(2, 1, waves: false);
        // The progress title sprite and its label follow the loaded level.
        Assert.Equal("MapTitle2", Find<UISprite>("Progress/TitleSprite").spriteName);
        Assert.Equal("3", Find<UILabel>("TitleSprite/Label").text);
        Host.Frame(2);
        // 90 of a full 300 health gives a fill of 0.3, the label 90 and the add-blood alert; at
        // 120 the alert is gone.
        DLeve.PlayHp = 90;
        Host.Frame();
        Assert.Equal(0.3f, Find<UISprite>("Blood/Blood").fillAmount, 3);
        Assert.Equal("90", Find<UILabel>("Blood/Label").text);
        Assert.NotNull(GameObject.Find("Blood/AlertAddBlood"));
        DLeve.PlayHp = 120;
        Host.Frame();
        Assert.Null(GameObject.Find("Blood/AlertAddBlood"));

        Touch(3, -3);
        // A combo of 4 shows no Batter panel and a combo of 5 shows it. At 10 a +4$ reward is
        // shown and gold becomes 2004. At 11 no more gold is given, and the reward panel is gone
        // after 65 frames.
        DLeve.Batter = 4;
        Host.Frame(5);
        Assert.Null(GameObject.Find("Panel/Batter"));
        DLeve.Batter = 5;
        Host.Frame(5);
        Assert.Equal("5", Find<UILabel>("Batter/Label").text);
        DLeve.Batter = 10;
        Host.Frame(5);
        Assert.Equal("10", Find<UILabel>("Batter/Label").text);
        Assert.Equal("+4$", Find<UILabel>("BatterReward/LabelGold").text);
        Assert.Equal(2004, Dplayer.PlayerLocalData.GoldCoin);
        DLeve.Batter = 11;
        Host.Frame(65);
        Assert.Null(GameObject.Find("Panel/BatterReward"));
        Assert.Equal(2004, Dplayer.PlayerLocalData.GoldCoin);
    }

    [Fact]
    public void ALevelPlayedThroughIsWonAndContinueOpensTheNextLevel()
    {
        // With waves on, each frame aims at the first living zombie above y -1.4 or releases the
        // touch, for up to 6000 frames until VictoryDialogue appears.
        LoadLeve(0);
        for (int i = 0; i < 6000 && GameObject.Find("VictoryDialogue(Clone)") == null; i++)
        {
            zombie target = Zombies().FirstOrDefault(z => z.HP > 0 && z.transform.position.y > -1.4f);
            if (target != null) Touch(target.transform.position.x, target.transform.position.y);
            else Input.SetMouseButton(0, false);
            Host.Frame();
        }
        Host.Frame();
        GameObject dialogue = GameObject.Find("Dialogue/VictoryDialogue(Clone)");
        // On victory every planned zombie has spawned, the grade is grade_1, the reward is 1
        // diamond plus gold equal to the zombie total, time is paused, level 1 is unlocked, and
        // Job_0 is at least the total.
        Assert.Equal(DLeve.LeveZombieTotall, DLeve.CreatedNumb);
        Assert.Equal("grade_1", dialogue.transform.Find("Content/Sprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("1", dialogue.transform.Find("Achievement/DiamondItem/Label").GetComponent<UILabel>().text);
        Assert.Equal(DLeve.LeveZombieTotall.ToString(), dialogue.transform.Find("Achievement/GoldItem/Label").GetComponent<UILabel>().text);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Dplayer.PlayerLocalLeve.Leve);
        Assert.Equal(1, DPassLeve.GetScore(0) == 1 ? Dplayer.PlayerLocalData.PPlayerLeve.Leve : -1);
        Assert.True(DJob.JobData.Job_0 >= DLeve.LeveZombieTotall);
        int gold = Dplayer.PlayerLocalData.GoldCoin;

        // Continue credits the reward gold and diamond, closes the dialogue and shows LoadingLeve.
        // Clicking its shade loads the next level, whose initial health is 250.
        Click(dialogue.transform.Find("ContinueButton"));
        Host.Frame();
        Assert.Equal(gold + DLeve.LeveZombieTotall, Dplayer.PlayerLocalData.GoldCoin);
        Assert.Equal(1, Dplayer.PlayerLocalData.Diamond);
        Assert.Null(GameObject.Find("Dialogue/VictoryDialogue(Clone)"));
        Assert.NotNull(GameObject.Find("Dialogue/LoadingLeve(Clone)"));
        Input.SetMouseButton(0, false);
        Host.Frame(10);
        Click(GameObject.Find("LoadingLeve(Clone)/ShadeTexture").transform);
        Host.Frame();
        Assert.Equal(250f, DLeve.PlayInitHp);
    }

    [Fact]
    public void TheGradeFollowsTheHealthLeftAndReplayStepsBackToTheLevel()
    {
        LoadLeve(0, waves: false);
        // Setting all counters to 10 ends the level. 110 of 150 health gives grade_3, 1 diamond
        // and 7 gold.
        DLeve.WillCreateNumb = DLeve.CreatedNumb = 10;
        DLeve.LeveZombieTotall = 10;
        DLeve.PlayHp = 110;
        Host.Frame(40);
        GameObject dialogue = GameObject.Find("Dialogue/VictoryDialogue(Clone)");
        Assert.Equal("grade_3", dialogue.transform.Find("Content/Sprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("1", dialogue.transform.Find("Achievement/DiamondItem/Label").GetComponent<UILabel>().text);
        Assert.Equal("7", dialogue.transform.Find("Achievement/GoldItem/Label").GetComponent<UILabel>().text);
        Assert.Equal(3, DPassLeve.GetScore(0));
        Host.Frame();
        // Replay returns to level 0, leaves gold at 2007 after the 7-gold reward, and keeps the
        // unlocked level at 1.
        Click(dialogue.transform.Find("Replay"));
        Assert.Equal(0, Dplayer.PlayerLocalLeve.Leve);
        Assert.Equal(2007, Dplayer.PlayerLocalData.GoldCoin);
        Assert.Equal(1, Dplayer.PlayerLocalData.PPlayerLeve.Leve);
        // SaveData is expected to return false for 4, 3 and 2, and after the call with 2 the
        // stored score reads 2.
        Assert.False(DPassLeve.SaveData(4));
        Assert.True(DPassLeve.SaveData(3) == false && DPassLeve.GetScore(0) == 3);
        Assert.False(DPassLeve.SaveData(2));
        Assert.Equal(2, DPassLeve.GetScore(0));
    }

    /// <summary>
    /// Loads level 0 with 3 created and 1 alive, so 2 count as killed. It then sets health to hp
    /// and returns the FailureDialogue.
    /// </summary>
    static GameObject Defeat(float hp = 0)
    {
        LoadLeve(0, waves: false);
        DLeve.CreatedNumb = 3;
        DLeve.LiveZombieNmb = 1;
        Host.Frame(2);
        DLeve.PlayHp = hp;
        Host.Frame();
        return GameObject.Find("Anchor/Panel/Dialogue/FailureDialogue");
    }

    [Fact]
    public void AtZeroHealthTheRevivalCountsDownToTheDefeat()
    {
        GameObject dialogue = Defeat();
        // The defeat pauses time and shows 2 kills.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("2", dialogue.transform.Find("Defeat/Achievement/KillEnemy/Label").GetComponent<UILabel>().text);
        Host.Frame();
        // The revival countdown starts at 5 and shows 4 after 61 frames. After 5 more such steps
        // Resurrection is removed, Defeat is shown, the background music stops and the failure
        // music plays.
        Assert.Equal("5", Find<UILabel>("Resurrection/CDLabel").text);
        Host.Frame(61);
        Assert.Equal("4", Find<UILabel>("Resurrection/CDLabel").text);
        Host.Frame(61 * 5);
        Assert.True(dialogue.transform.Find("Defeat").gameObject.activeSelf);
        Assert.Null(dialogue.transform.Find("Resurrection"));
        Assert.True(GameObject.Find("BackgroundMusic").GetComponent<BackGroundMusic>().IsStop);
        Assert.NotNull(GameObject.Find("FailureMusic(Clone)"));
    }

    [Fact]
    public void RevivalIsOrderedAndAPaidAnswerRestoresTheWallButCancelShowsTheDefeat()
    {
        GameObject dialogue = Defeat();
        Host.Frame(2);
        // Ordering revival sends 100 Revival. With no answer, the countdown keeps running and
        // shows 4 after 120 frames.
        Click(dialogue.transform.Find("Resurrection/ReComfireButton"));
        Assert.Equal("OnOrder(100,Revival,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Host.Frame(120);
        Assert.Equal("4", Find<UILabel>("Resurrection/CDLabel").text);
        Click(dialogue.transform.Find("Resurrection/ReComfireButton"));
        // The Revival&100 answer closes the dialogue, restores health to 150 and resumes time.
        GameObject.Find("Mall").SendMessage("AndroidCallBack", "Revival&100");
        Host.Frame();
        Assert.Null(GameObject.Find("Dialogue/FailureDialogue"));
        Assert.Equal(150f, DLeve.PlayHp);
        Assert.Equal(1, Time.timeScale);

        // At -2 health the same dialogue appears, and Cancel shows Defeat at once, removing
        // Resurrection.
        dialogue = Defeat(-2);
        Host.Frame();
        Click(dialogue.transform.Find("Resurrection/ReCancelButton"));
        Host.Frame();
        Assert.True(dialogue.transform.Find("Defeat").gameObject.activeSelf);
        Assert.Null(dialogue.transform.Find("Resurrection"));
    }
}
