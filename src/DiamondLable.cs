using UnityEngine;

public class DiamondLable : MonoBehaviour {

	// Use this for initialization
	private UILabel DiamondLab ;
	/// <summary>
	/// Cached value used to detect a change. It is never updated after Start, so once it differs
	/// the label is rewritten every frame.
	/// </summary>
	private int TempDiamond ;
	void Start () {
		DiamondLab = GetComponent<UILabel>();
		DiamondLab.text = Dplayer.PlayerLocalData.Diamond.ToString();

		TempDiamond = Dplayer.PlayerLocalData.Diamond ;

	}
	
	// Update is called once per frame
	void Update () {
		if(TempDiamond != Dplayer.PlayerLocalData.Diamond)
		{
			DiamondLab.text = Dplayer.PlayerLocalData.Diamond.ToString();
		}
	}
}
