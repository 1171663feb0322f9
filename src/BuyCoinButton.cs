/*
 * Sends a fixed Gold top-up order through the Android bridge on every click and flags the Mall as
 * waiting for a coin purchase; the press sprite swap works like the other dialog buttons.
 */
using UnityEngine;

public class BuyCoinButton : MonoBehaviour
{
    private string PressName;
    private string NormalName;
    private string GoodType = "Gold";
    private string Fee = "600";
    // Use this for initialization
    void Start()
    {
        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        PressName = NormalName + "_press";
    }

    // Update is called once per frame
    void Update()
    {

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
        // The order is sent before the Mall flag is set, and neither step depends on the player's
        // current balance.
        OnOrder();
        LeveMall Mall = GameObject.Find("Mall").GetComponent<LeveMall>();
        Mall.IsBuyCoin = true;

    }
    public void OnOrder()
    {
        string Method = "Mall";
        AndroidSdk.JavaObject.Call("OnOrder", Fee,GoodType, Method, "AndroidCallBack", "False");
    }
}
