/*
 * Confirms a revive. Start hands its OnOrdingShow component the "Anchor/Panel" transform. A click
 * clears the Mall's gun-purchase flag, pauses the sibling RecoverCD countdown and sends a
 * "Revival" order with a price of 100 through the Android bridge.
 */
using UnityEngine;

public class ReComfireButton : MonoBehaviour {
   
    private string PressName;
    private string NormalName;
    private int Price = 100;
    private string GoodType = "Revival";
	// Use this for initialization
    void Start()
    {
        Transform DialogueRoot = GameObject.Find("Anchor/Panel").transform;
        this.transform.GetComponent<OnOrdingShow>().Father = DialogueRoot;

        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        PressName = NormalName + "_press";
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        
        if (NormalName != null)
        {
            this.GetComponentInChildren<UISprite>().spriteName = NormalName;
        }
        GameObject.Find("Mall").GetComponent<LeveMall>().IsBuyGun = false; 
        // Pausing stops the countdown from ending in defeat while the order is pending;
        // RecoverCD.OnContinue restarts it.
        this.transform.parent.FindChild("CDLabel").GetComponent<RecoverCD>().OnPause();//暂停复活倒计时

        OnOrder(Price, GoodType);
    }
    void OnPress()
    {

        if (PressName != null)
        {
            this.GetComponentInChildren<UISprite>().spriteName = PressName;
        }
    }
    void CloseDialogue()
    {
       // Destroys the grandparent, the whole dialog root, rather than only the button's parent.
       Destroy(this.transform.parent.parent.gameObject);
    }

    public void OnOrder(int Price, string GoodType)
    {
        // Unlike BuyButton, the price itself is sent as the fee string, with no tier lookup.
        string FeeStr = Price.ToString();
        string Method = "Mall";
        AndroidSdk.JavaObject.Call("OnOrder",FeeStr, GoodType, Method, "AndroidCallBack", "False");
    }
}
