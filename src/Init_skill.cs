/*
 * Shows a skill slot as unlocked or locked depending on the player's stored value for whichever
 * skill flag is set.
 */
using UnityEngine;

//初始化技能的数据
public class Init_skill : MonoBehaviour
{
    public bool Freeze;
    public bool Fireball;
    public bool Nuke;
    // Use this for initialization
    private double Value;
    void Start()
    {
        if (Freeze)
        {
            Value = DSkill.GetSkillVal("Freeze");
        }
        if (Nuke)
        {
            Value = DSkill.GetSkillVal("Nuke");
        }
        // The checks are not exclusive: if several flags are set, the last one checked (Fireball)
        // decides Value.
        if (Fireball)
        {
            Value = DSkill.GetSkillVal("Fireball");
        }
        // A value of zero or less, including when no flag is set, shows the Lock child; otherwise
        // the guard child is shown and given the value.
        if (Value > 0)
        {
            this.transform.Find("guard").gameObject.SetActive(true);
            this.transform.Find("guard").GetComponent<unique_skill>().Value = Value;
        }else{
        this.transform.Find("Lock").gameObject.SetActive(true);
        }
        

    }

    // Update is called once per frame
    void Update()
    {

    }
}
