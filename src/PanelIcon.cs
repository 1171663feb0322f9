using UnityEngine;

/// <summary>
/// The gun shop's footer: one icon (gun name + "_icon") per loaded gun.
/// </summary>
public class PanelIcon : MonoBehaviour {

	void Start () {
		DGun.InitLoadedGun();
		foreach (string Name in DGun.GetLoadedGunNames())
			AddLoadIcon(Name);
	}

	public void AddLoadIcon (string Name) {
		if (transform.Find(Name) != null)
			return;
		GameObject Icon = new GameObject(Name);
		Icon.AddComponent<UISprite>().spriteName = Name + "_icon";
		Icon.transform.parent = transform;
		Icon.transform.localScale = new Vector3(1, 1, 1);
	}

	public void RemoveLoadIcon (string Name) {
		Transform Icon = transform.Find(Name);
		if (Icon != null)
			Destroy(Icon.gameObject);
	}
}
