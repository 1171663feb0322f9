using UnityEngine;

/// <summary>
/// Offers to unlock a skill: the dialogue's Order button orders the skill by name.
/// </summary>
public class UnlockSkillDialogue : MonoBehaviour {

	public string SkillName;

	void Start () {
		Order Confirm = GetComponentInChildren<Order>();
		Confirm.SetSelect(Confirm.Price, SkillName);
	}
}
