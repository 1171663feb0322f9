using UnityEngine;

/// <summary>
/// The Continue button of the map and level screens. On the map screen a click chooses MapIndex, on
/// the level screen LeveIndex; then SceneName opens through the DialoguShow on this object.
/// </summary>
public class ContineButton : MonoBehaviour {

	public string SceneName;
	public bool IsEnable = true;
	public int MapIndex;
	public int LeveIndex;

	private string NormalName = "continue";
	private string PressName = "continue_press";

	void Start () {
		// On the level screen Continue starts the level that SelectLeve highlighted.
		SelectLeveContent Content = transform.parent.GetComponentInChildren<SelectLeveContent>();
		LeveIndex = Content != null ? Content.SelectLeveIndex : Dplayer.PlayerLocalLeve.Leve;
	}

	void OnPress () {
		if (IsEnable)
			GetComponentInChildren<UISprite>().spriteName = PressName;
	}

	void OnClick () {
		if (!IsEnable)
			return;
		GetComponentInChildren<UISprite>().spriteName = NormalName;
		// The level screen is the one whose content has SelectLeveContent beside this button.
		if (transform.parent.GetComponentInChildren<SelectLeveContent>() != null)
			Dplayer.PlayerLocalLeve.Leve = LeveIndex;
		else
			Dplayer.PlayerLocalLeve.Map = MapIndex;
		JumpScene();
	}

	/// <summary>
	/// Nothing happens while disabled or without a scene name.
	/// </summary>
	public void JumpScene () {
		if (!IsEnable || SceneName == null || SceneName == string.Empty)
			return;
		DialoguShow Show = GetComponent<DialoguShow>();
		if (Show.Father == null)
			Show.Father = transform.parent;
		Show.Open(SceneName);
	}
}
