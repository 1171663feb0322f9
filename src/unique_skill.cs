/*
 * Runs a guard's special skill in a cycle: after CDTime seconds of cooldown it wakes, shows
 * guard_light and fires the wakeup trigger, then waits for a mouse press near its parent's
 * position. The Bomb, Nuke or Freeze flag decides what that press does, with Value as the bomb
 * strength or the freeze length in seconds. A qualifying press puts it back to sleep, which starts
 * the next cooldown.
 */
using UnityEngine;

using System.Collections;

public class unique_skill : MonoBehaviour
{
    public GameObject EffectAlert;
    public float CDTime = 5;
    public bool Freeze;
    public bool Bomb;
    public bool Nuke;
    public double Value;
    private bool IsWake;//是否苏醒
    private float FreezeTime = 5.0f;
    private bool OnWait;//防止按键准备功能重复调用
    private Vector3 Pos;
    private Transform Tran;
    private Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        Pos = transform.parent.localPosition;
        Tran = transform;
    }
    void Update()
    {

        // While asleep, the first frame hides guard_light and starts one cooldown coroutine;
        // OnWait stops later frames from starting more.
        if (!IsWake && !OnWait)
        {
            //guard_light
            Tran.Find("guard_light").GetComponent<SpriteRenderer>().enabled = false;
            OnWait = true;
            StartCoroutine(Onwake());
        }
        else if (IsWake)
        {
            OnWait = false;
            Tran.Find("guard_light").GetComponent<SpriteRenderer>().enabled = true;
            //更改shoot动画状态
            anim.SetTrigger("wakeup");
            //当IsAwake状态下，可以点击生成技能避免冲突空异常
            if (Input.GetMouseButton(0))
            {
                Vector2 mousePosition = Input.mousePosition;
                Vector2 realPosition = Camera.main.ScreenToWorldPoint(mousePosition);
                // Presses above world y -1.5 are ignored and leave the skill awake.
                if (realPosition.y > -1.5f)
                {
                    return;
                }
                // Only presses within 0.4 units either side of the parent's stored x count, and
                // any such press ends the wake even when no flag fires.
                if (Pos.x - 0.4f < realPosition.x && realPosition.x < Pos.x + 0.4f)
                {
                    //范围技能
                    if (EffectAlert != null && IsWake && Bomb)
                    {
                        leveCamera.OnButton = true;

                        GameObject skill = Instantiate(EffectAlert, new Vector3(realPosition.x, realPosition.y, 39), Tran.rotation) as GameObject;
                        skill.GetComponent<GuardEffectAlert>().Bomb = true;
                        // The strength is truncated, e.g. Value 3.7 gives Number 3.
                        skill.GetComponent<GuardEffectAlert>().Number = Mathf.FloorToInt((float)Value);
                        IsWake = false;
                    }
                    //冰冻技能
                    if (IsWake && Freeze)
                    {
                        IsWake = false;
                        FreezeTime = (float)Value;
                        // Layer mask 1 is the Default layer; each zombie-tagged collider within 10
                        // units of the origin is stunned for Value seconds.
                        Collider2D[] cols = Physics2D.OverlapCircleAll(new Vector2(0, 0), 10f, 1);
                        foreach (Collider2D col in cols)
                        {
                            if (col.tag == "zombie") col.gameObject.GetComponent<zombie>().OnSkillHurt(FreezeTime);
                        }

                        // DestroyTime is written on EffectAlert before it is copied, so the new
                        // instance carries it.
                        EffectAlert.GetComponent<EffectFreeezing>().DestroyTime = FreezeTime;
                        Instantiate(EffectAlert);
                    }
                    //核弹技能
                    if (EffectAlert != null && IsWake && Nuke)
                    {
                        leveCamera.OnButton = true;


                        GameObject skill = Instantiate(EffectAlert, new Vector3(realPosition.x, realPosition.y, 39), Tran.rotation) as GameObject;
                        skill.GetComponent<GuardEffectAlert>().Nuke = true;
                        skill.GetComponent<GuardEffectAlert>().Number = Mathf.FloorToInt((float)Value);
                        IsWake = false;
                    }
                    IsWake = false;
                }
            }

        }
    }
    IEnumerator Onwake()
    {
        yield return new WaitForSeconds(CDTime);
        IsWake = true;
    }
}
