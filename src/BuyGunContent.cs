/*
 * Fills a gun purchase dialog from the gun's configuration and pushes the same price data to the
 * sibling BuyButton. Start loads the config, checks whether the player's gold or diamonds cover
 * the price and computes the fee tier. It then sets the image, name, feature icons and price
 * display. When the balance is short, two side values from GetFee drive the display: FeeRMB
 * becomes the red fee text and GiveNumber is shown instead of the price. Awake fixes the gun name
 * to "gun_gatling", replacing any value set in the inspector.
 */
using UnityEngine;

public class BuyGunContent : MonoBehaviour
{
    public string GunName;
    private int Price;
    private string GoodType;
    private GunConf Conf;
    private int GiveNumber;
    private string FeeRMB = "0";
    private string Fee;
    private bool IsEnough;
    // Use this for initialization
    void Awake()
    {
        GunName = "gun_gatling";
    }
    void Start()
    {
        DGun.InitGun();
        Conf = DGun.GetGunConf(GunName);
        // With no config for the gun, nothing is filled in and the BuyButton keeps whatever values
        // it already had.
        if (Conf == null)
        {
            return;
        }
        Price = Conf.Price;
        GoodType = Conf.Currency;
        // The comparison is strictly greater, as in BuyButton's check, so a balance equal to the
        // price counts as not enough.
        if (Dplayer.PlayerLocalData.GoldCoin > Price && GoodType == "Gold")
        {
            IsEnough = true;
        }
        if (Dplayer.PlayerLocalData.Diamond > Price && GoodType == "Diamond")
        {
            IsEnough = true;
        }
        // Also called for its side effects: it sets FeeRMB and GiveNumber, which the not-enough
        // branch below displays.
        Fee = GetFee(Price, GoodType);
        transform.parent.Find("BuyButton").GetComponent<BuyButton>().GoodType = GoodType;
        transform.parent.Find("BuyButton").GetComponent<BuyButton>().Price = Price;
        transform.parent.Find("BuyButton").GetComponent<BuyButton>().GunName = GunName;
        transform.Find("GunImg").GetComponent<UISprite>().spriteName = GunName + "_img";//设置枪的图片
        transform.Find("GunImg/NameLabel").GetComponent<UILabel>().text = Conf.ChName; //枪的名字

        // Each feature icon uses its normal sprite when the stat is positive and the "_gray"
        // variant otherwise.
        if (Conf.Crit > 0)
        {
            transform.Find("GunOption/CritOption/Icon").GetComponent<UISprite>().spriteName = "Crit";
        }
        else
        {
            transform.Find("GunOption/CritOption/Icon").GetComponent<UISprite>().spriteName = "Crit_gray";
        }

        if (Conf.Penetrate > 0)
        {
            transform.Find("GunOption/PenetrateOption/Icon").GetComponent<UISprite>().spriteName = "Penetrate";
        }
        else
        {
            transform.Find("GunOption/PenetrateOption/Icon").GetComponent<UISprite>().spriteName = "Penetrate_gray";
        }
        if (Conf.Dizziness > 0)
        {
            transform.Find("GunOption/DizzinessOption/Icon").GetComponent<UISprite>().spriteName = "Dizziness";
        }
        else
        {
            transform.Find("GunOption/DizzinessOption/Icon").GetComponent<UISprite>().spriteName = "Dizziness_gray";
        }

        if (IsEnough)
        {
            transform.Find("FeeAlert").gameObject.SetActive(false);
            // The price node is chosen by currency name, so the hierarchy needs "Price/Gold" and
            // "Price/Diamond" children.
            transform.Find("Price/" + GoodType + "/Label").GetComponent<UILabel>().text = Price.ToString();
            transform.Find("Price/" + GoodType).gameObject.SetActive(true);
            transform.Find("Price/Label").GetComponent<UILabel>().text = string.Empty;
            return;
        }
        // Wraps the fee in red colour markup; FeeRMB is still "0" if GetFee matched no currency.
        transform.Find("FeeAlert/Label").GetComponent<UILabel>().text = "[FF0000]" + FeeRMB + "[-]";
        transform.Find("Price/" + GoodType + "/Label").GetComponent<UILabel>().text = GiveNumber.ToString();
        transform.Find("Price/" + GoodType).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Uses the same tiers as BuyButton.GetFee, but also records a display fee and GiveNumber, the
    /// gap between the price and the tier's cap. For example, Gold 42000 falls in the 50000 tier,
    /// giving FeeRMB "6", GiveNumber 8000 and a return of "600". Diamond 200 is above 130, giving
    /// FeeRMB "15" and GiveNumber 50.
    /// </summary>
    private string GetFee(int Num, string GoodType)
    {
        if (GoodType == "Gold")
        {
            if (Num <= 30000)
            {
                FeeRMB = "5";
                GiveNumber = 30000 - Num;
                return "500";
            }
            if (Num <= 50000)
            {
                FeeRMB = "6";
                GiveNumber = 50000 - Num;
                return "600";
            }
            if (Num <= 80000)
            {
                FeeRMB = "8";
                GiveNumber = 80000 - Num;
                return "800";
            }
            else
            {
                FeeRMB = "10";
                GiveNumber = 120000 - Num;
                return "1000";
            }
        }


        if (GoodType == "Diamond")
        {
            if (Num <= 45)
            {
                FeeRMB = "4";
                GiveNumber = 45 - Num;
                return "400";
            }
            if (Num <= 100)
            {
                FeeRMB = "8";
                GiveNumber = 100 - Num;
                return "800";
            }
            if (Num <= 130)
            {
                FeeRMB = "10";
                GiveNumber = 130 - Num;
                return "1000";
            }
            else
            {
                FeeRMB = "15";
                GiveNumber = 250 - Num;
                return "1500";
            }
        }
        return null;
    }
}
