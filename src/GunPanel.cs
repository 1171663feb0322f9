/*
 * Fills each shop row from the gun config and the saved bought and loaded lists, and takes orders
 * for guns the player cannot afford. OnOrder records the pending gun and calls the Android
 * activity; its answer comes back to AndroidCallBack, which credits the money and retries the
 * purchase.
 */
using UnityEngine;

/// <summary>
/// The gun shop's list: one row per gun, in config order. It fills the rows and places orders for
/// guns the player cannot afford.
/// </summary>
public class GunPanel : MonoBehaviour {

	//正在购买的枪管所在行
	public string GunObjectName;
	/// <summary>
	/// Pending gun between OnOrder and its callback; cleared only after a completed buy.
	/// </summary>
	private string GunName;

	void Start () {
		DGun.InitGun();
		DGun.InitLoadedGun();
		GunConf[] Confs = DGun.GetGunConfs();
		string[] Loaded = DGun.GetLoadedGunNames();
		// Rows match guns by position; surplus rows or guns are skipped.
		for (int i = 0; i < transform.childCount && i < Confs.Length; i++)
		{
			Transform Row = transform.GetChild(i);
			GunConf Conf = Confs[i];
			bool Bought = DGun.CheckHasBought(Conf.Name);
			bool IsLoaded = System.Array.IndexOf(Loaded, Conf.Name) >= 0;
			Row.GetComponent<GunItemSelect>().Conf = Conf;
			foreach (string Button in new string[] { "BuyButton", "LoadButton", "UnloadButton" })
				Row.Find(Button).GetComponent<GunItemButton>().Name = Conf.Name;
			Row.Find("BuyButton").gameObject.SetActive(!Bought);
			Row.Find("LoadButton").gameObject.SetActive(Bought && !IsLoaded);
			Row.Find("UnloadButton").gameObject.SetActive(Bought && IsLoaded);
			Row.Find("GoldPrice").gameObject.SetActive(!Bought && Conf.Currency == "Gold");
			Row.Find("DiamondPrice").gameObject.SetActive(!Bought && Conf.Currency == "Diamond");
			Row.Find("GoldPrice/Label").GetComponent<UILabel>().text = Conf.Price.ToString();
			Row.Find("DiamondPrice/Label").GetComponent<UILabel>().text = Conf.Price.ToString();
		}
	}

	public void OnOrder (string Fee, string GoodType, string Name) {
		GunName = Name;
		// The answer reaches AndroidCallBack by name on the object "GunPanel", so this object must
		// keep that name.
		AndroidSdk.JavaObject.Call("OnOrder", Fee, GoodType, "GunPanel", "AndroidCallBack", "False");
	}

	/// <summary>
	/// "Type&amp;Number": a paid answer credits the money and completes the pending gun.
	/// </summary>
	public void AndroidCallBack (string OrderStatus) {
		string[] Back = OrderStatus.Split('&');
		if (Back.Length < 2)
			return;
		// "Diamond&50" gives 50; "Diamond&0" stops here. A non-numeric count throws.
		int Number = int.Parse(Back[1]);
		if (Number < 1)
			return;
		if (Back[0] == "Diamond")
			Dplayer.PlayerLocalData.Diamond += Number;
		if (Back[0] == "Gold")
			Dplayer.PlayerLocalData.GoldCoin += Number;
		Dplayer.UpdataPlayerData();
		// BuyGun also returns null for an owned or unknown gun. If money is still short, GunName
		// stays pending.
		if (GunName == null || DGun.BuyGun(GunName) != null)
			return;
		transform.Find(GunObjectName + "/BuyButton").GetComponent<GunItemButton>().BuySuccess();
		GunName = null;
	}
}
