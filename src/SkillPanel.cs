using UnityEngine;

/// <summary>
/// The skill shop: orders the money for an upgrade the player cannot afford and retries it when
/// the order is paid.
/// </summary>
public class SkillPanel : MonoBehaviour {

	private string SkillName;
	private string Currency;

	public void OnOrder (int Price, string GoodType, string Name) {
		SkillName = Name;
		Currency = GoodType;
		AndroidSdk.JavaObject.Call("OnOrder", Price.ToString(), GoodType, "SkillPanel", "AndroidCallBack", "False");
	}

	public void AndroidCallBack (string OrderStatus) {
		Transform OnOrding = transform.Find("OnOrding");
		if (OnOrding != null)
			Destroy(OnOrding.gameObject);
		string[] Back = OrderStatus.Split('&');
		if (Back.Length < 2)
			return;
		int Number = int.Parse(Back[1]);
		if (Number < 1)
			return;
		if (Back[0] == "Diamond")
			Dplayer.PlayerLocalData.Diamond += Number;
		if (Back[0] == "Gold")
			Dplayer.PlayerLocalData.GoldCoin += Number;
		Dplayer.UpdataPlayerData();
		if (SkillName != null)
			DSkill.UpSkill(SkillName, Currency);
		SkillName = null;
	}
}
