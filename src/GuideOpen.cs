using UnityEngine;
using System.Collections.Generic;

public partial class Guide {

	/// <summary>
	/// Points the one shared guide pointer at this object and lifts this object's sprites above the
	/// rest; OldDepth keeps their depths for OnClick to restore.
	/// </summary>
	void Open () {
		IsOpen = true;
		NewGuide = GameObject.Find("Guide");
		if (NewGuide == null)
		{
			GuideObj = Resources.Load<GameObject>(GuidePath);
			NewGuide = Instantiate(GuideObj) as GameObject;
			NewGuide.name = "Guide";
		}
		NewGuide.transform.parent = transform.parent;
		Pos = transform.localPosition;
		NewGuide.transform.localPosition = Pos;
		NewGuide.transform.localScale = new Vector3(1, 1, 1);
		GuideTweenP = NewGuide.GetComponent<TweenPosition>();
		if (GuideTweenP != null)
		{
			GuideTweenP.from = Pos;
			GuideTweenP.to = new Vector3(Pos.x, Pos.y + 20, Pos.z);
			GuideTweenP.Reset();
			GuideTweenP.Play();
		}
		OldDepth = new List<int>();
		foreach (UISprite Mysprite in GetComponentsInChildren<UISprite>())
		{
			OldDepth.Add(Mysprite.depth);
			Mysprite.depth += 100;
		}
	}
}
