/*
 * Runs a shop button that buys a gun with in-game gold or diamonds. When the balance is too low,
 * it instead sends a paid order through the Android bridge. Start derives a pressed sprite name
 * from the Background sprite; OnPress shows it, and OnClick restores the normal one before acting.
 * GoodType, Price and GunName must be set before a click, and BuyGunContent writes all three in
 * its Start. If no in-game purchase happens, the click records the gun as a pending purchase on
 * the Mall's LeveMall.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
    public string GoodType;
    public int Price;
    public string GunName;

    private string PressName;
    private string NormalName;
    // Use this for initialization
    void Start()
    {
        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        // The pressed sprite is named after the normal one: a Background sprite named X shows
        // X_press while held.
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
        
        if(GoodType == "Diamond"){
           // The balance must strictly exceed Price, so a diamond count equal to Price goes to
           // OnOrder instead.
           if (Dplayer.PlayerLocalData.Diamond > Price)
           {
               OnBuyGun();
               // Destroying the parent closes the whole dialog. The return skips the Mall flags
               // below, so they are set only when no in-game purchase happened.
               Destroy(this.transform.parent.gameObject);
               return;
           }
            
           OnOrder();
        }
        if (GoodType == "Gold")
        {
            if (Dplayer.PlayerLocalData.GoldCoin > Price)
            {
                OnBuyGun();
                Destroy(this.transform.parent.gameObject);
                return;
            }
            
            OnOrder();
        }
        // Reached on every path without an in-game purchase, including an unrecognised GoodType,
        // so the Mall learns which gun the pending order is for.
        LeveMall Mall = GameObject.Find("Mall").GetComponent<LeveMall>();
        Mall.IsBuyGun = true;
        Mall.GunName = GunName;

    }
    void OnBuyGun()
    {
        DGun.BuyGun(GunName);
        DGun.InitLoadedGun();
        string[] names = DGun.GetLoadedGunNames();
        // Keeps the loaded set bounded: with five or more names, the entry at index 1 is removed
        // before the new gun is added.
        if (names.Length > 4)
        {
            DGun.DeletLoadedGun(names[1]);
        }
        DGun.AddLoadedGun(GunName);
            GameObject.Find("LeveCamera").GetComponent<leveCamera>().AddLoadedGun(GunName);
            ChangGun.Enable = true;
            leveCamera.ActiveGun.GetComponent<gun>().IsTry = false;
            // Sets game time back to normal speed; CloseButton does the same when the dialog is
            // dismissed.
            Time.timeScale = 1;
    }
    public void OnOrder()
    {
        // A null fee means GoodType is neither Gold nor Diamond, so no order is sent.
        string Fee = GetFee(Price,GoodType);
        if(Fee == null){
        return;
        }
        string Method = "GunPanel";
        // The method string tells the Android side where the order came from: "Mall" in the "leve"
        // scene and "GunPanel" anywhere else.
        if(Application.loadedLevelName == "leve"){
            Method = "Mall";
        }

        AndroidSdk.JavaObject.Call("OnOrder",Fee,GoodType,Method,"AndroidCallBack","False");
    }
    /// <summary>
    /// Maps a price to a fee tier with inclusive thresholds: 30000, 50000 and 80000 for Gold, and
    /// 45, 100 and 130 for Diamond, plus a top tier above the last. For example, Gold 40000 gives
    /// "600", Diamond 130 gives "1000" and Diamond 131 gives "1500".
    /// </summary>
    private string GetFee(int Num,string GoodType)
    {
        if (GoodType == "Gold")
        {
            if (Num <= 30000)
            {
                return "500";
            }
            if (Num <= 50000)
            {
                return "600";
            }
            if (Num <= 80000)
            {
                return "800";
            }
            else
            {
                return "1000";
            }
        }


        if (GoodType == "Diamond")
        {
            if (Num <= 45)
            {
                return "400";
            }
            if (Num <= 100)
            {
                return "800";
            }
            if (Num <= 130)
            {
                return "1000";
            }
            else
            {
                return "1500";
            }
        }
        return null;
    }
}
