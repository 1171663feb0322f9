/*
 * Tests for the gun shop, the skill shop and the mall, built the way SceneTest does: objects under
 * an inactive root, then activated and stepped with Host frames. When the player is short of
 * money, a purchase becomes an OnOrder call recorded in AndroidJavaObject.Calls. The test then
 * completes the purchase by sending AndroidCallBack with a "Type&amount" answer to the object
 * named in that call. Gold starts at 2000 unless a test sets it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the shops.</summary>
public class ShopTests : SceneTest
{
    /// <summary>
    /// Builds the detail area with six option rows, the PanelIcon strip and a hidden Success
    /// object. It adds one row per GunConf in DGun's order, each with buy, load and unload buttons
    /// and gold and diamond price labels. The tests read rows by child index, so they depend on
    /// that order.
    /// </summary>
    static Transform GunShop()
    {
        var root = Root("windows");
        Sprite(root, "Content1/Doc/GunSprite");
        foreach (string o in new[] { "Crit", "Penetrate", "Dizziness", "Speed", "Hurt", "Price" })
        {
            Sprite(root, "Content1/Doc/GunOption/" + o + "Option/Icon", o);
            Sprite(root, "Content1/Doc/GunOption/" + o + "Option/Bar");
        }
        Obj(root, "Content1/Foot/PanelIcon", typeof(PanelIcon));
        Obj(root, "Content1/Success").SetActive(false);
        Obj(root, "Content1/Scroll/GunPanel", typeof(GunPanel));
        foreach (GunConf conf in DGun.GetGunConfs())
        {
            GameObject row = Obj(root, "Content1/Scroll/GunPanel/" + conf.Name + "_item");
            Button<GunItemButton>(row, "BuyButton", "buy").IsBuy = true;
            Button<GunItemButton>(row, "LoadButton", "load").IsLoad = true;
            Button<GunItemButton>(row, "UnloadButton", "unload").IsUnload = true;
            Label(row, "GoldPrice/Label");
            Label(row, "DiamondPrice/Label");
            row.AddComponent<GunItemSelect>();
        }
        root.SetActive(true);
        Host.Frame(2);
        return root.transform.Find("Content1/Scroll/GunPanel");
    }

    /// <summary>
    /// Sprite names of the PanelIcon children, one per loaded gun, in loading order.
    /// </summary>
    static string[] Icons() { return GameObject.Find("Foot/PanelIcon").transform.Cast<Transform>().Select(t => t.GetComponent<UISprite>().spriteName).ToArray(); }

    [Fact]
    public void TheShopListsTheGunsAndBuysLoadsAndUnloadsThem()
    {
        Dplayer.PlayerLocalData.GoldCoin = 5000;
        Transform panel = GunShop();
        Transform ump = panel.GetChild(0), m870 = panel.GetChild(1);
        // The starting gun is owned and loaded, so it has no buy button. Its unload button is
        // gray, and clicking it later has no effect.
        Assert.False(ump.Find("BuyButton").gameObject.activeSelf);
        Assert.Equal("unload_gray", ump.Find("UnloadButton/Background").GetComponent<UISprite>().spriteName);
        Assert.Equal("3000", m870.Find("GoldPrice/Label").GetComponent<UILabel>().text);
        // m870p sells for 3000 gold only, while the row at index 3 costs 60 diamonds.
        Assert.False(m870.Find("DiamondPrice").gameObject.activeSelf);
        Assert.Equal("60", panel.GetChild(3).Find("DiamondPrice/Label").GetComponent<UILabel>().text);
        Assert.Equal(new[] { "gun_ump_icon" }, Icons());

        // Selecting a row fills the detail area: the gun image, white icons for options the gun
        // has, black icons for those it lacks, and bars scaled from its stats.
        Click(m870);
        Assert.Equal("gun_m870p_img", Find<UISprite>("Doc/GunSprite").spriteName);
        Assert.Equal(Color.white, Find<UISprite>("CritOption/Icon").color);
        Assert.Equal(Color.black, Find<UISprite>("PenetrateOption/Icon").color);
        Assert.Equal(0.8f, Find<UISprite>("SpeedOption/Bar").fillAmount, 3);
        Assert.Equal(0.1f, Find<UISprite>("HurtOption/Bar").fillAmount, 3);
        Assert.Equal(0.03f, Find<UISprite>("PriceOption/Bar").fillAmount, 3);

        Click(m870.Find("BuyButton"));
        Host.Frame();
        // 5000 - 3000 = 2000. The bought gun is loaded at once, its price is hidden and its unload
        // button is shown. Success is gone after 61 frames.
        Assert.Equal(2000, Dplayer.PlayerLocalData.GoldCoin);
        Assert.True(GameObject.Find("Content1/Success").activeSelf);
        Assert.True(m870.Find("UnloadButton").gameObject.activeSelf);
        Assert.False(m870.Find("GoldPrice").gameObject.activeSelf);
        Assert.Equal(new[] { "gun_ump_icon", "gun_m870p_icon" }, Icons());
        Host.Frame(61);
        Assert.Null(GameObject.Find("Content1/Success"));

        Click(ump.Find("UnloadButton"));
        Click(m870.Find("UnloadButton"));
        Host.Frame();
        Assert.True(m870.Find("LoadButton").gameObject.activeSelf);
        Assert.Equal(new[] { "gun_ump_icon" }, Icons());
        // Reloading from storage proves the unload was saved and the purchase kept, and loading
        // appends m870p after ump.
        DGun.InitLoadedGun();
        Assert.Equal(new[] { "gun_ump" }, DGun.GetLoadedGunNames());
        Assert.True(DGun.CheckHasBought("gun_m870p"));
        Click(m870.Find("LoadButton"));
        Assert.Equal(new[] { "gun_ump", "gun_m870p" }, DGun.GetLoadedGunNames());
    }

    [Fact]
    public void ASixthLoadedGunUnloadsTheGunAtPositionOne()
    {
        foreach (string gun in new[] { "gun_m870p", "gun_double_barrel", "gun_gatling", "gun_bazooka" })
        {
            // Both currencies are refilled before each purchase so that all four buys succeed,
            // which leaves five guns loaded.
            Dplayer.PlayerLocalData.GoldCoin = Dplayer.PlayerLocalData.Diamond = 100000;
            DGun.BuyGun(gun);
            DGun.AddLoadedGun(gun);
        }
        Dplayer.PlayerLocalData.Diamond = 120;
        Transform panel = GunShop();
        // Row 5 costs 120 diamonds, leaving 0. With five guns already loaded, the new gun goes to
        // the end of the list and the gun at position 1, m870p, is unloaded, so its row offers
        // LoadButton again.
        Click(panel.GetChild(5).Find("BuyButton"));
        Assert.Equal(0, Dplayer.PlayerLocalData.Diamond);
        Assert.Equal(new[] { "gun_ump", "gun_double_barrel", "gun_gatling", "gun_bazooka", "gun_laser" }, DGun.GetLoadedGunNames());
        Assert.True(panel.GetChild(1).Find("LoadButton").gameObject.activeSelf);
    }

    [Fact]
    public void WhenShortTheGunIsOrderedAndAPaidAnswerCompletesThePurchase()
    {
        Transform panel = GunShop();
        Transform row = panel.GetChild(2);
        // With 2000 gold the 22000 double barrel cannot be bought. An order is placed, and the
        // BuyGunDialogue names the gun and shows a red-tagged fee alert and the price. Nothing is
        // charged yet.
        Click(row.Find("BuyButton"));
        Assert.Equal("OnOrder(8000,Gold,GunPanel,AndroidCallBack,False)", AndroidJavaObject.Calls.Single());
        GameObject dialogue = GameObject.Find("windows/Content1/BuyGunDialogue");
        Assert.Equal("gun_double_barrel", dialogue.transform.Find("Content").GetComponent<BuyGunContent>().GunName);
        Host.Frame(2);
        Assert.Equal("[FF0000]5[-]", dialogue.transform.Find("Content/FeeAlert/Label").GetComponent<UILabel>().text);
        Assert.Equal("22000", dialogue.transform.Find("Content/Price/Gold/Label").GetComponent<UILabel>().text);
        Assert.Equal("双管猎枪", dialogue.transform.Find("Content/GunImg/NameLabel").GetComponent<UILabel>().text);
        Assert.False(DGun.CheckHasBought("gun_double_barrel"));
        Assert.Equal(2000, Dplayer.PlayerLocalData.GoldCoin);

        Click(dialogue.transform.Find("CloseButton"));
        Host.Frame();
        Assert.Null(GameObject.Find("windows/Content1/BuyGunDialogue"));

        // The paid answer goes to GunPanel, as the order named it. The gun is bought and loaded,
        // and gold ends at 24000, matching 2000 + 30000 - 8000, the amount in the order call.
        GameObject.Find("GunPanel").SendMessage("AndroidCallBack", "Gold&30000");
        Assert.True(DGun.CheckHasBought("gun_double_barrel"));
        Assert.Equal(24000, Dplayer.PlayerLocalData.GoldCoin);
        Assert.True(row.Find("UnloadButton").gameObject.activeSelf);
        Assert.Contains("gun_double_barrel_icon", Icons());
    }

    /// <summary>
    /// UpGold and UpDiamond choose each button's currency, and Name ties both buttons to Crit.
    /// </summary>
    static Transform SkillShop()
    {
        var root = Root("SkillPanel");
        root.AddComponent<SkillPanel>();
        Obj(root, "Success").SetActive(false);
        Label(root, "Doc/Label");
        Obj(root, "Grid/Crit/Icon", typeof(SkillSelect));
        SkillUp gold = Obj(root, "Grid/Crit/Buttons/GoldUp", typeof(SkillUp)).GetComponent<SkillUp>();
        SkillUp diamond = Obj(root, "Grid/Crit/Buttons/DiamondUp", typeof(SkillUp)).GetComponent<SkillUp>();
        gold.UpGold = diamond.UpDiamond = true;
        gold.Name = diamond.Name = "Crit";
        root.SetActive(true);
        Host.Frame();
        return root.transform;
    }

    [Fact]
    public void SkillsShowTheirDocAndLevelUpWithGoldOrDiamonds()
    {
        Dplayer.PlayerLocalData.Diamond = 25;
        Transform shop = SkillShop();
        Click(shop.Find("Grid/Crit/Icon"));
        // The doc lines are name, level, gold price and diamond price: at Lv0, Crit costs 2000
        // gold or 10 diamonds.
        Assert.Equal("暴击\nLv0\n2000\n10", Find<UILabel>("Doc/Label").text);

        // 2000 gold buys exactly one level, leaving 0 gold and a Crit value of 0.05. Success shows
        // on the next frame and hides after 61.
        Click(shop.Find("Grid/Crit/Buttons/GoldUp"));
        Assert.Equal(0, Dplayer.PlayerLocalData.GoldCoin);
        Assert.Equal(0.05, DSkill.GetSkillVal("Crit"));
        Host.Frame();
        Assert.True(shop.Find("Success").gameObject.activeSelf);
        Host.Frame(61);
        Assert.False(shop.Find("Success").gameObject.activeSelf);

        // The next level takes 20 of the 25 diamonds, leaving 5. The value 0.1 survives
        // DSkill.Init, so it was stored, and the doc then shows Lv2 at 8000 and 40.
        Click(shop.Find("Grid/Crit/Buttons/DiamondUp"));
        Assert.Equal(5, Dplayer.PlayerLocalData.Diamond);
        DSkill.Init();
        Assert.Equal(0.1, DSkill.GetSkillVal("Crit"));
        Click(shop.Find("Grid/Crit/Icon"));
        Assert.Equal("暴击\nLv2\n8000\n40", Find<UILabel>("Doc/Label").text);
    }

    [Fact]
    public void ANewPlayerOwnsTheFireballAtLevelOne()
    {
        Transform shop = SkillShop();
        // The fireball icon is added after the shop is up, so a frame is needed for it to wake. A
        // new player already owns it at Lv1.
        Obj(shop.gameObject, "Grid/Fireball/Icon", typeof(SkillSelect));
        Host.Frame();
        Click(shop.Find("Grid/Fireball/Icon"));
        Assert.Equal("轰炸\nLv1\n8000\n40", Find<UILabel>("Doc/Label").text);
    }

    [Fact]
    public void WhenShortTheUpgradeIsOrderedAndAPaidAnswerFinishesIt()
    {
        Dplayer.PlayerLocalData.GoldCoin = 100;
        Transform shop = SkillShop();
        // With 100 gold, the click creates an OnOrding marker and a 2000-gold order. The marker is
        // gone after two frames and no level is granted.
        Click(shop.Find("Grid/Crit/Buttons/GoldUp"));
        Assert.NotNull(shop.Find("OnOrding"));
        Assert.Equal("OnOrder(2000,Gold,SkillPanel,AndroidCallBack,False)", AndroidJavaObject.Calls.Single());
        Host.Frame(2);
        Assert.Null(shop.Find("OnOrding"));
        Assert.Equal(0, DSkill.GetSkillVal("Crit"));

        Click(shop.Find("Grid/Crit/Buttons/GoldUp"));
        // The answer credits 30000 and finishes the pending upgrade: 100 + 30000 - 2000 = 28100,
        // with Crit at 0.05.
        shop.gameObject.SendMessage("AndroidCallBack", "Gold&30000");
        Host.Frame();
        Assert.Null(shop.Find("OnOrding"));
        Assert.Equal(28100, Dplayer.PlayerLocalData.GoldCoin);
        Assert.Equal(0.05, DSkill.GetSkillVal("Crit"));
    }

    /// <summary>
    /// Registers a Mall builder with wealth labels, one good worth 30000 gold, a Buy button with
    /// the Order script and a Back button.
    /// </summary>
    internal static void MallScene()
    {
        Host.Scenes["Mall"] = () =>
        {
            var root = Root("MaillRoot");
            GameObject mall = Obj(root, "Camera/Anchor/MallPanel/Mall", typeof(Mall));
            Label(mall, "wealth/gold/Label");
            Label(mall, "wealth/diamond/Label");
            GoodButton good = Obj(mall, "Goods/Grid/Gold30000", typeof(GoodButton)).GetComponent<GoodButton>();
            good.Price = 30000;
            good.GoodType = "Gold";
            Button<Order>(mall, "Buy", "buy");
            Button<MallBack>(mall, "Back", "back");
            root.SetActive(true);
        };
    }

    [Fact]
    public void TheMallFromTheMenuOrdersAndAPaidAnswerCreditsWithTheDailyBonusOnce()
    {
        MallScene();
        var config = Root("UI Root (2D)");
        // BackScene Config with DestotyParent opens the mall over the menu. The menu Panel is
        // hidden rather than unloaded, and the mall makes a single InitShop call.
        JumpToMall jump = Button<JumpToMall>(config, "Camera/Anchor/Panel/ToMall", "mall");
        jump.BackScene = "Config";
        jump.DestotyParent = true;
        config.SetActive(true);
        Host.Frame();
        Click(jump);
        Host.Frame(5);
        Assert.False(config.transform.Find("Camera/Anchor/Panel").gameObject.activeSelf);
        Assert.Equal("2000", Find<UILabel>("wealth/gold/Label").text);
        Assert.Equal("InitShop()", AndroidJavaObject.Calls.Single());

        Click(GameObject.Find("Goods/Grid/Gold30000").transform);
        // Choosing the good and then Buy orders 30000 gold, and nothing is credited until the
        // answer arrives.
        Click(GameObject.Find("Mall/Buy").transform);
        Assert.Equal("OnOrder(30000,Gold,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Host.Frame();
        Assert.Equal(2000, Dplayer.PlayerLocalData.GoldCoin);

        // The first paid answer adds 30000 plus a one-time 1000 gold and 12 diamonds, giving 33000
        // and 12. A later Diamond&45 adds only its 45, giving 57, and both are saved.
        GameObject.Find("Mall").SendMessage("AndroidCallBack", "Gold&30000");
        Host.Frame();
        Assert.Equal("33000", Find<UILabel>("wealth/gold/Label").text);
        Assert.Equal("12", Find<UILabel>("wealth/diamond/Label").text);
        GameObject.Find("Mall").SendMessage("AndroidCallBack", "Diamond&45");
        Dplayer.LoadPlayerData();
        Assert.Equal(33000, Dplayer.PlayerLocalData.GoldCoin);
        Assert.Equal(57, Dplayer.PlayerLocalData.Diamond);

        // Back destroys the mall root, shows the menu Panel again and clears Mall.BackScenName.
        Click(GameObject.Find("Mall/Back").transform);
        Host.Frame();
        Assert.Null(GameObject.Find("MaillRoot"));
        Assert.True(config.transform.Find("Camera/Anchor/Panel").gameObject.activeSelf);
        Assert.Null(Mall.BackScenName);
    }

    [Fact]
    public void TheMallFromAnotherMenuReplacesItAndGoesBackByLoading()
    {
        MallScene();
        Application.LoadLevel("SelectMap");
        var root = Root("Panel");
        // With no BackScene set, JumpToMall loads the Mall scene in place and records SelectMap in
        // BackScenName, which is where Escape returns.
        Button<JumpToMall>(root, "Box/ToMall", "mall");
        root.SetActive(true);
        Host.Frame();
        Click(GameObject.Find("Box/ToMall").transform);
        Assert.Equal("Mall", Application.loadedLevelName);
        Assert.Equal("SelectMap", Mall.BackScenName);
        Host.Frame();
        Input.SetKeyDown(KeyCode.Escape);
        Host.Frame(2);
        Assert.Equal("SelectMap", Application.loadedLevelName);
    }
}
