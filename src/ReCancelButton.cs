/*
 * Declines a revive: clicking shows the Defeat screen, plays the failure music and stops the
 * background music when sound is on, then destroys the dialog. This ends the prompt the same way
 * RecoverCD.EndCD does when its countdown runs out.
 */
using UnityEngine;

public class ReCancelButton : MonoBehaviour {
    private string PressName;
    private string NormalName;
	// Use this for initialization
    void Start()
    {
        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        PressName = NormalName + "_press";
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPress()
    {

        if (PressName != null)
        {
            this.GetComponentInChildren<UISprite>().spriteName = PressName;
        }
    }
    void OnClick()
    {
        if (NormalName != null)
        {
            this.GetComponentInChildren<UISprite>().spriteName = NormalName;
        }
        // Defeat is found two levels up, as a sibling of the dialog that is destroyed below.
        this.transform.parent.parent.Find("Defeat").gameObject.SetActive(true);
        if (DSetting.SoundOpen)
        {
            GameObject Failure = Resources.Load<GameObject>("UIRes/FailureMusic");
            Instantiate(Failure);
            GameObject.Find("BackgroundMusic").GetComponent<BackGroundMusic>().IsStop = true;
        }
        Destroy(this.transform.parent.gameObject);

    }
}
