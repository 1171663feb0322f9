using UnityEngine;

/// <summary>
/// Offers diamonds when there are too few: the dialogue's Order button orders Price of GoodType,
/// and the level's mall closes the dialogue once it is paid.
/// </summary>
public class AlertDialogue : MonoBehaviour {

	public int Price;
	public string GoodType;

	void Start () {
		GetComponentInChildren<Order>().SetSelect(Price, GoodType);
		GameObject.Find("Mall").GetComponent<LeveMall>().IsBuyDiamond = true;
	}
}
