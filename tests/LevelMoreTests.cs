/*
 * Exercises level features beyond basic combat: skill buttons and guard skills, the add-blood
 * button, trial guns, pausing, the one-time story, guides, and the in-level mall. Each test loads
 * a level through LeveTest's LoadLeve, usually with waves off so the only zombies are the ones the
 * test spawns. It then drives the scene with Touch, Click, SendMessage and Host.Frame, and checks
 * scene objects, PlayerPrefs, player data and Time.timeScale. A purchase starts from an Order or
 * Buy button, is checked through the last recorded OnOrder call, and completes when
 * AndroidCallBack is sent to the Mall object with a "Name&amount" string.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the level: skills, add blood, the trial gun, pause, story and guides, the mall.</summary>
public class LevelMoreTests : LeveTest
{
    /// <summary>
    /// Looks up a skill's UI under Foot/Left/Skill by name. If the object is absent,
    /// GameObject.Find returns null and reading .transform throws, so a wrong name fails the test
    /// at the lookup instead of at a later assertion.
    /// </summary>
    static Transform SkillUi(string skill) { return GameObject.Find("Foot/Left/Skill/" + skill).transform; }

    [Fact]
    public void AfterItsCooldownTheFireballButtonDropsBombsThatHurtZombies()
    {
        // With waves off, z is the only zombie, placed above the player with 100 HP and force 0.
        LoadLeve(0, waves: false);
        Transform fireball = SkillUi("Fireball");
        zombie z = Zombie(new Vector3(0, 1), 100, 0);
        Host.Frame(30);
        // After 30 frames the cooldown bar is only partly refilled; the test accepts any fill
        // between 0.3 and 0.7 rather than an exact fraction.
        Assert.InRange(fireball.Find("CDbar").GetComponent<UISprite>().fillAmount, 0.3f, 0.7f);
        // By 80 frames in total the cooldown has ended, so both the Light and SkillGuide children
        // are shown.
        Host.Frame(50);
        Assert.True(fireball.Find("Light").gameObject.activeSelf);
        Assert.True(fireball.Find("SkillGuide").gameObject.activeSelf);
        // The touch sets the target point before the button press. Pressing the button writes 0 to
        // GameGuideSkill and empties the cooldown bar at once.
        Touch(0, 1);
        fireball.Find("Button").SendMessage("OnPress", true);
        // GetInt's default of 1 makes this check fail unless the key was actually written as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("GameGuideSkill", 1));
        Assert.Equal(0f, fireball.Find("CDbar").GetComponent<UISprite>().fillAmount);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame(90);
        // 90 frames after release the bomb has hit: 100 HP down to 25 is 75 damage, and the last
        // sound played is the skill's sound.
        Assert.Equal(25f, z.HP);
        Assert.Equal("sound_hells_messager_skill_2", Host.Sounds.Last());
        // The bar is refilling again, so it is neither empty nor full.
        Assert.InRange(fireball.Find("CDbar").GetComponent<UISprite>().fillAmount, 0.05f, 0.95f);
    }

    /// <summary>
    /// Builds a guard-skill root under the name "Guard" plus the skill, at (x, -2). It has an
    /// inactive Lock child and an inactive guard child with Animator, unique_skill and a
    /// guard_light sprite. The skill's bool field is set by reflection on both unique_skill
    /// (Fireball maps to its Bomb field) and Init_skill, so the skill name must match a public
    /// field or GetField returns null and SetValue throws. Freeze gets the freeze effect and the
    /// others get the alert effect. The root is activated only after every field is set.
    /// </summary>
    static GameObject Guard(string skill, float x)
    {
        var root = Root("Guard" + skill);
        root.transform.localPosition = new Vector3(x, -2);
        Obj(root, "Lock").SetActive(false);
        GameObject guard = Obj(root, "guard", typeof(Animator), typeof(unique_skill));
        guard.SetActive(false);
        Obj(guard, "guard_light", typeof(SpriteRenderer));
        unique_skill u = guard.GetComponent<unique_skill>();
        u.CDTime = 0.5f;
        typeof(unique_skill).GetField(skill == "Fireball" ? "Bomb" : skill).SetValue(u, true);
        u.EffectAlert = Load(skill == "Freeze" ? "skills/freeze" : "skills/alert");
        typeof(Init_skill).GetField(skill).SetValue(root.AddComponent<Init_skill>(), true);
        root.SetActive(true);
        return root;
    }

    [Fact]
    public void AwakeGuardsFireTheNukeAndTheFreezeAndALockedGuardShowsTheLock()
    {
        // The level-0 skill save owns only Nuke and Freeze, each at level 1, so the Fireball guard
        // is expected to show its Lock.
        PlayerPrefs.SetString("SkillLeve000", "{\"Nuke\":1,\"Freeze\":1}");
        LoadLeve(0, waves: false);
        GameObject nuke = Guard("Nuke", -1), freeze = Guard("Freeze", 1), bomb = Guard("Fireball", 2);
        Host.Frame();
        Assert.True(bomb.transform.Find("Lock").gameObject.activeSelf);
        // A level-1 nuke is expected to carry a Value of 30.
        Assert.Equal(30.0, nuke.transform.Find("guard").GetComponent<unique_skill>().Value);
        // near stands next to the nuke guard with 100 HP and force 0; walker is a default zombie
        // further off, used to check the freeze.
        zombie near = Zombie(new Vector3(-1, -1), 100, 0), walker = Zombie(new Vector3(3, 2));
        Host.Frame(40);
        // After 40 frames the nuke's cooldown is over and its light is on.
        Assert.True(nuke.transform.Find("guard/guard_light").GetComponent<SpriteRenderer>().enabled);
        // Touching just above the nuke guard fires it, and the light goes off within two frames of
        // release.
        Touch(-1, -1.6f);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame(2);
        Assert.False(nuke.transform.Find("guard/guard_light").GetComponent<SpriteRenderer>().enabled);
        Host.Frame(38);
        // The test only requires near to lose between 1 and 12 HP, not an exact amount.
        Assert.InRange(near.HP, 88f, 99f);

        // Touching the freeze guard fires it. After 30 frames walker's position is recorded, and
        // for the next 60 frames its y must not change while freeze(Clone) exists.
        Touch(1, -1.6f);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame(30);
        Vector3 at = walker.transform.position;
        Host.Frame(60);
        Assert.Equal(at.y, walker.transform.position.y, 2);
        Assert.NotNull(GameObject.Find("freeze(Clone)"));
        // After 180 more frames the freeze has worn off: walker moves again and the effect clone
        // is gone.
        Host.Frame(180);
        Assert.True((walker.transform.position - at).sqrMagnitude > 0.01f);
        Assert.Null(GameObject.Find("freeze(Clone)"));
    }

    [Fact]
    public void ALockedSkillOffersItsUnlockAndAPaidAnswerUnlocksIt()
    {
        LoadLeve(0, waves: false);
        Transform freeze = SkillUi("Freeze");
        // With no saved skill data, Freeze starts locked.
        Assert.True(freeze.Find("Lock").gameObject.activeSelf);
        // Pressing a locked skill pauses the game (timeScale 0) and opens the unlock dialogue
        // instead of firing the skill.
        freeze.Find("Button").SendMessage("OnPress", true);
        Assert.Equal(0, Time.timeScale);
        GameObject dialogue = GameObject.Find("Anchor/Panel/Dialogue/UnlockSkillDialogue");
        Host.Frame();
        Click(dialogue.transform.Find("Buttons/Order"));
        // The recorded order call names the price 100, the item Freeze, the Mall object and its
        // AndroidCallBack method.
        Assert.Equal("OnOrder(100,Freeze,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Host.Frame();
        // Placing the order resumes time at once, but the skill stays at 0 until the answer
        // arrives.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, DSkill.GetSkillVal("Freeze"));
        // timeScale is forced back to 0 here, so the final check shows that the callback itself
        // restores it.
        Time.timeScale = 0;
        // The answer Freeze&1 is expected to raise the skill value to 3, hide the Lock, close the
        // dialogue and resume time.
        GameObject.Find("Mall").SendMessage("AndroidCallBack", "Freeze&1");
        Host.Frame();
        Assert.Equal(3, DSkill.GetSkillVal("Freeze"));
        Assert.False(freeze.Find("Lock").gameObject.activeSelf);
        Assert.Null(GameObject.Find("Dialogue/UnlockSkillDialogue"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Adds an AddBlood button (UIAddBlood with the add_blood sprite) under a new Foot root,
    /// reparents that root to Anchor/Panel, activates it and runs one frame before returning the
    /// component.
    /// </summary>
    static UIAddBlood AddBlood()
    {
        var root = Root("Foot");
        UIAddBlood add = Button<UIAddBlood>(root, "AddBlood", "add_blood");
        root.transform.parent = GameObject.Find("Anchor/Panel").transform;
        root.SetActive(true);
        Host.Frame();
        return add;
    }

    [Fact]
    public void AddBloodHealsForTwoDiamondsButNotPastFullOrAtZero()
    {
        // Five diamonds are enough for two heals at 2 each, which leaves 1.
        Dplayer.PlayerLocalData.Diamond = 5;
        Dplayer.UpdataPlayerData();
        LoadLeve(0, waves: false);
        UIAddBlood add = AddBlood();
        // At full health the click costs nothing, so diamonds stay at 5.
        Click(add);
        Assert.Equal(5, Dplayer.PlayerLocalData.Diamond);
        // From 20 HP one click adds 100 (to 120) and spends 2 diamonds. The next click stops at
        // 150, the full health here, and spends 2 more, leaving 1.
        DLeve.PlayHp = 20;
        Click(add);
        Assert.Equal(120f, DLeve.PlayHp);
        Assert.NotNull(GameObject.Find("diamond-2(Clone)"));
        Click(add);
        Assert.Equal(150f, DLeve.PlayHp);
        Assert.Equal(1, Dplayer.PlayerLocalData.Diamond);
        // At 0 HP the button does nothing and opens no diamond offer, even though only 1 diamond
        // is left.
        DLeve.PlayHp = 0;
        Click(add);
        Assert.Equal(0f, DLeve.PlayHp);
        Assert.Null(GameObject.Find("AlertDiamondDialogue"));
        // The diamond-2 effect clone is gone after 61 frames.
        Host.Frame(61);
        Assert.Null(GameObject.Find("diamond-2(Clone)"));
    }

    [Fact]
    public void WithTooFewDiamondsDiamondsAreOfferedAndAPaidAnswerClosesTheOffer()
    {
        LoadLeve(0, waves: false);
        UIAddBlood add = AddBlood();
        DLeve.PlayHp = 20;
        // With too few diamonds, the heal click pauses time and the mall flags a pending diamond
        // purchase.
        Click(add);
        Assert.Equal(0, Time.timeScale);
        Host.Frame();
        Assert.True(GameObject.Find("Mall").GetComponent<LeveMall>().IsBuyDiamond);
        Click(GameObject.Find("AlertDiamondDialogue/Buttons/Order").transform);
        // The order is for 45 Diamond, and the alert dialogue stays open until an answer arrives.
        Assert.Equal("OnOrder(45,Diamond,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Host.Frame();
        Assert.NotNull(GameObject.Find("Dialogue/AlertDiamondDialogue"));
        // The Diamond&45 answer closes the alert, resumes time and saves 45 diamonds, which
        // LoadPlayerData then reads back.
        GameObject.Find("Mall").SendMessage("AndroidCallBack", "Diamond&45");
        Host.Frame();
        Assert.Null(GameObject.Find("Dialogue/AlertDiamondDialogue"));
        Assert.Equal(1, Time.timeScale);
        Dplayer.LoadPlayerData();
        Assert.Equal(45, Dplayer.PlayerLocalData.Diamond);
    }

    /// <summary>
    /// Shared trial-gun flow. It waits up to 300 frames for the trial counter Foot/Right/CDLabel,
    /// checks that the m870p trial is the active gun and its icon is shown, then fires it and
    /// checks that no gold is charged and a bullet exists. It then waits up to 800 frames for
    /// BuyGunDialogue, which must pause time and remove the counter. The bounded loops make a stuck
    /// level fail on the next assertion instead of hanging, and the dialogue is returned after one
    /// more frame.
    /// </summary>
    static GameObject TrialGun()
    {
        for (int i = 0; i < 300 && GameObject.Find("Foot/Right/CDLabel") == null; i++) Host.Frame();
        Assert.Equal("gun_m870p(Clone)", leveCamera.ActiveGun.name);
        Assert.True(leveCamera.ActiveGun.GetComponent<gun>().IsTry);
        Assert.Equal("gun_m870p_icon", Find<UISprite>("Right/GunIcon").spriteName);
        int gold = Dplayer.PlayerLocalData.GoldCoin;
        Touch(-3, -1.4f);
        Host.Frame(20);
        Assert.Equal(gold, Dplayer.PlayerLocalData.GoldCoin);
        Assert.NotNull(GameObject.Find("bullet(Clone)"));
        Input.SetMouseButton(0, false);
        for (int i = 0; i < 800 && GameObject.Find("Dialogue/BuyGunDialogue") == null; i++) Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("Foot/Right/CDLabel"));
        Host.Frame();
        return GameObject.Find("Dialogue/BuyGunDialogue");
    }

    [Fact]
    public void AWavesTrialGunDropsInFiresFreeAndIsOfferedAfterItsCount()
    {
        // LoadLeve(1) keeps waves on, so TrialGun waits for the trial to appear during play.
        LoadLeve(1);
        GameObject dialogue = TrialGun();
        // The fee alert shows 5 in red, and buying sends an order for 500 Gold through the mall
        // with IsBuyGun set.
        Assert.Equal("[FF0000]5[-]", dialogue.transform.Find("Content/FeeAlert/Label").GetComponent<UILabel>().text);
        Click(dialogue.transform.Find("BuyButton"));
        Assert.Equal("OnOrder(500,Gold,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Assert.True(GameObject.Find("Mall").GetComponent<LeveMall>().IsBuyGun);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Dialogue/BuyGunDialogue"));
        // Closing without paying goes back to gun_ump, clears IsTry on the loaded m870p, resumes
        // time, leaves the gun unbought and clears IsBuyGun.
        Click(dialogue.transform.Find("CloseButton"));
        Host.Frame();
        Assert.Equal("gun_ump(Clone)", leveCamera.ActiveGun.name);
        Assert.False(Load("guns/gun_m870p").GetComponent<gun>().IsTry);
        Assert.Equal(1, Time.timeScale);
        Assert.False(DGun.CheckHasBought("gun_m870p"));
        Assert.False(GameObject.Find("Mall").GetComponent<LeveMall>().IsBuyGun);
    }

    /// <summary>
    /// Reloads level 1 without waves and sets the level's trial fields directly so an Attack-type
    /// trial of gun_m870p comes up: 1 of 5 zombies counted as created and a trial count of 0.
    /// </summary>
    static void TrialByAttacks()
    {
        LoadLeve(1, waves: false);
        DLeve.TryGunName = "gun_m870p";
        DLeve.ActiveTryGunType = "Attack";
        DLeve.ActiveTryGunNumber = 0;
        DLeve.CreatedNumb = 1;
        DLeve.WillCreateNumb = 5;
    }

    [Fact]
    public void AnAffordableTrialGunIsBoughtLoadedAndKeptButAnOwnedOneIsNotOffered()
    {
        // 5000 gold covers the 3000 price, so the fee alert is hidden and buying charges gold
        // directly: 5000 - 3000 = 2000.
        Dplayer.PlayerLocalData.GoldCoin = 5000;
        Dplayer.UpdataPlayerData();
        TrialByAttacks();
        GameObject dialogue = TrialGun();
        Assert.Equal("3000", dialogue.transform.Find("Content/Price/Gold/Label").GetComponent<UILabel>().text);
        Assert.False(dialogue.transform.Find("Content/FeeAlert").gameObject.activeSelf);
        Click(dialogue.transform.Find("BuyButton"));
        Host.Frame();
        Assert.Null(GameObject.Find("Dialogue/BuyGunDialogue"));
        Assert.Equal(2000, Dplayer.PlayerLocalData.GoldCoin);
        // The bought gun joins the loaded list after gun_ump, stays active without the trial flag,
        // and the camera now holds 2 guns.
        Assert.Equal(new[] { "gun_ump", "gun_m870p" }, DGun.GetLoadedGunNames());
        Assert.False(leveCamera.ActiveGun.GetComponent<gun>().IsTry);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, leveCamera.LoadGunCount);

        // Second run: the gun is now owned, so no TryGun clone is expected.
        TrialByAttacks();
        Host.Frame(60);
        Assert.Null(GameObject.Find("TryGun(Clone)"));

        // Third run: the trial names a gun with no prefab. After the wait, an active gun must
        // still exist; Unity's bool conversion is false for a null or destroyed object.
        TrialByAttacks();
        DLeve.TryGunName = "gun_missing";
        for (int i = 0; i < 300 && GameObject.Find("Foot/Right/CDLabel") == null; i++) Host.Frame();
        Host.Frame();
        Assert.True(leveCamera.ActiveGun);
    }

    /// <summary>
    /// Adds a button of component T, named name, under a new Foot2 root. set configures the
    /// component while the root is still inactive, and only then is the root parented to
    /// Anchor/Panel and activated. Runs one frame and returns the button's object.
    /// </summary>
    static GameObject InFoot<T>(string name, System.Action<T> set) where T : Component
    {
        var root = Root("Foot2");
        set(Button<T>(root, name, name));
        root.transform.parent = GameObject.Find("Anchor/Panel").transform;
        root.SetActive(true);
        Host.Frame();
        return root.transform.Find(name).gameObject;
    }

    [Fact]
    public void PauseStopsTimeWithATipAndResumeOrQuitEndsIt()
    {
        LoadLeve(0, waves: false);
        // The pause dialogue prefab is supplied through DialoguePanel.
        GameObject pause = InFoot<UIPause>("Pause", p => p.DialoguePanel = Load("PauseDialogue"));
        Click(pause.transform);
        Assert.Equal(0, Time.timeScale);
        // Clicking pause stops time, and the camera's OnButton stays false; the mall button in a
        // later test sets it instead.
        Assert.False(leveCamera.OnButton);
        Host.Frame();
        // The tip text starts with a colour tag and the tip sprite has an atlas.
        Assert.StartsWith("[fed902]", Find<UILabel>("PauseDialogue(Clone)/Content/DescLabel").text);
        Assert.NotNull(Find<UISprite>("PauseDialogue(Clone)/Content/TicpSprite").atlas);
        // Escape while already paused is expected to leave Foot2 with exactly 2 children.
        Input.SetKeyDown(KeyCode.Escape);
        Host.Frame(2);
        Assert.Equal(2, GameObject.Find("Foot2").transform.childCount);
        // Resume closes the dialogue and sets time back to 1.
        Click(GameObject.Find("PauseDialogue(Clone)/Resume").transform);
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseDialogue(Clone)"));

        // Escape during play opens the pause dialogue. Quit then loads the Config scene and
        // restores timeScale to 1, so the next scene does not start paused.
        Input.SetKeyDown(KeyCode.Escape);
        Host.Frame(2);
        Assert.Equal(0, Time.timeScale);
        Click(GameObject.Find("PauseDialogue(Clone)/Quit").transform);
        Assert.Equal("Config", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThePauseObjectTogglesTimeOnMouseUp()
    {
        // A bare object with pause flips timeScale on each OnMouseUp: from 1 to 0, then from 0
        // back to 1.
        var area = new GameObject("PauseArea");
        area.AddComponent<pause>();
        Host.Frame();
        area.SendMessage("OnMouseUp");
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        area.SendMessage("OnMouseUp");
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheFirstLevelOfAMapTellsItsStoryOnce()
    {
        // The first level of map 0 with the story enabled pauses time, shows the story dialogue
        // and writes StoryMap as 1.
        LoadLeve(0, 0, waves: false, story: true);
        GameObject story = GameObject.Find("Anchor/Panel/StoryDialogue(Clone)");
        Assert.Equal(0, Time.timeScale);
        string[] lines = story.transform.Find("Texture/Label").GetComponent<UILabel>().text.Split('\n');
        Assert.StartsWith("不好，傍晚时分", lines[0]);
        // The first story line is checked by its opening text and its length of 24 characters.
        Assert.Equal(24, lines[0].Length);
        Assert.Equal(1, PlayerPrefs.GetInt("StoryMap"));
        Host.Frame();
        // Close resumes time and removes the dialogue.
        Click(story.transform.Find("Close"));
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("StoryDialogue(Clone)"));

        // Loading the same level a second time shows no story.
        LoadLeve(0, 0, waves: false, story: true);
        Assert.Null(GameObject.Find("StoryDialogue(Clone)"));
    }

    [Fact]
    public void TheGunHintShowsUntilUsedAndAGuideStepPointsAtItsButton()
    {
        Dplayer.PlayerLocalData.GoldCoin = 4000;
        Dplayer.UpdataPlayerData();
        LoadLeve(0, waves: false);
        Host.Frame(10);
        // The ChangeGuide hint is up after 10 frames, disappears once the right button is used,
        // and stays gone after a reload.
        Assert.NotNull(GameObject.Find("Right/ChangeGuide"));
        Click(GameObject.Find("Right/RightButton").transform);
        Host.Frame();
        Assert.Null(GameObject.Find("Right/ChangeGuide"));
        LoadLeve(0, waves: false);
        Host.Frame(10);
        Assert.Null(GameObject.Find("Right/ChangeGuide"));

        // A Menu root with a Guide on Start. While the guide is active it raises the background's
        // depth from 3 to 103, and its pointer's y settles between 51 and 70, near Start at y 50.
        var menu = Root("Menu");
        Sprite(menu, "Start/Background").depth = 3;
        Obj(menu, "Start", typeof(Guide)).transform.localPosition = new Vector3(100, 50);
        menu.SetActive(true);
        Host.Frame(2);
        Assert.Equal(103, Find<UISprite>("Start/Background").depth);
        Host.Frame(30);
        Assert.InRange(GameObject.Find("Menu/Guide").transform.localPosition.y, 51f, 70f);
        // Clicking Start ends that guide step: the depth goes back to 3 and GuideIndex moves to 1.
        Click(GameObject.Find("Menu/Start").transform);
        Host.Frame();
        Assert.Equal(3, Find<UISprite>("Start/Background").depth);
        Assert.Equal(1, DSetting.GuideIndex);

        // After SetGuideEnd, a new Guide creates no pointer object.
        DSetting.SetGuideEnd();
        menu = Root("Menu2");
        Obj(menu, "Start", typeof(Guide));
        menu.SetActive(true);
        Host.Frame(2);
        Assert.Null(GameObject.Find("Menu2/Guide"));
    }

    [Fact]
    public void TheMallFromTheLevelPausesItAndPaidAnswersAreCredited()
    {
        ShopTests.MallScene();
        LoadLeve(0, waves: false);
        // JumpToMall with DestotyParent set. Clicking it pauses time and sets the camera's
        // OnButton; after 5 frames the mall shows 2000 gold while LeveCamera is still in the
        // scene.
        GameObject jump = InFoot<JumpToMall>("ToMall", j => j.DestotyParent = true);
        Click(jump.transform);
        Assert.Equal(0, Time.timeScale);
        Assert.True(leveCamera.OnButton);
        Host.Frame(5);
        Assert.Equal("2000", Find<UILabel>("wealth/gold/Label").text);
        Assert.NotNull(GameObject.Find("LeveCamera"));
        GameObject mall = GameObject.Find("Mall");
        // Gold&0 adds nothing, Gold&30000 lifts the shown gold from 2000 to 32000, and Diamond&45
        // saves 45 diamonds.
        mall.SendMessage("AndroidCallBack", "Gold&0");
        mall.SendMessage("AndroidCallBack", "Gold&30000");
        mall.SendMessage("AndroidCallBack", "Diamond&45");
        Host.Frame();
        Assert.Equal("32000", Find<UILabel>("wealth/gold/Label").text);
        Dplayer.LoadPlayerData();
        Assert.Equal(45, Dplayer.PlayerLocalData.Diamond);
        // Back removes MaillRoot, resumes time and clears OnButton.
        Click(GameObject.Find("Mall/Back").transform);
        Host.Frame();
        Assert.Null(GameObject.Find("MaillRoot"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(leveCamera.OnButton);
    }

    [Fact]
    public void PaidAnswersFinishPendingCoinAndGunPurchasesAndUnpaidOnesBuyNothing()
    {
        Dplayer.PlayerLocalData.GoldCoin = 0;
        Dplayer.UpdataPlayerData();
        LoadLeve(0, waves: false);
        GameObject mall = GameObject.Find("Mall");
        // With 0 gold, touching to fire opens BuyCoinDialogue.
        Touch(0, 2);
        Host.Frame(3);
        Input.SetMouseButton(0, false);
        Click(GameObject.Find("Dialogue/BuyCoinDialogue/BuyCoinButton").transform);
        Host.Frame();
        // The coin dialogue stays open until the Gold&30000 answer, which closes it, resumes time
        // and sets gold to 30000.
        Assert.NotNull(GameObject.Find("Dialogue/BuyCoinDialogue"));
        mall.SendMessage("AndroidCallBack", "Gold&30000");
        Host.Frame();
        Assert.Null(GameObject.Find("Dialogue/BuyCoinDialogue"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(30000, Dplayer.PlayerLocalData.GoldCoin);

        // Builds a BuyGunDialogue for gun from the UIRes prefab under Anchor/Panel/Dialogue. It
        // renames the object without "(Clone)" so the Dialogue/BuyGunDialogue path lookups find
        // it, runs 2 frames and returns its BuyButton.
        Transform Offer(string gun)
        {
            var dialogue = (GameObject)Object.Instantiate(Resources.Load<GameObject>("UIRes/BuyGunDialogue"));
            dialogue.name = "BuyGunDialogue";
            dialogue.transform.parent = GameObject.Find("Anchor/Panel/Dialogue").transform;
            dialogue.transform.Find("Content").GetComponent<BuyGunContent>().GunName = gun;
            Host.Frame(2);
            return dialogue.transform.Find("BuyButton");
        }
        // Gatling is ordered at 800 Diamond and is not bought until the Diamond&100 answer, after
        // which 40 diamonds remain.
        Click(Offer("gun_gatling"));
        Assert.Equal("OnOrder(800,Diamond,Mall,AndroidCallBack,False)", AndroidJavaObject.Calls.Last());
        Host.Frame();
        Assert.False(DGun.CheckHasBought("gun_gatling"));
        mall.SendMessage("AndroidCallBack", "Diamond&100");
        Host.Frame();
        Assert.True(DGun.CheckHasBought("gun_gatling"));
        Assert.Equal(40, Dplayer.PlayerLocalData.Diamond);
        // The gun is loaded after gun_ump, the camera holds 2 guns and the dialogue closes.
        Assert.Equal(new[] { "gun_ump", "gun_gatling" }, DGun.GetLoadedGunNames());
        Assert.Equal(2, leveCamera.LoadGunCount);
        Assert.Null(GameObject.Find("Dialogue/BuyGunDialogue"));
        // Clicking Buy on the m870p offer is expected to add it to the camera's LoadGuns as the
        // third entry.
        Click(Offer("gun_m870p"));
        Assert.Equal(new[] { "gun_ump", "gun_gatling", "gun_m870p" }, leveCamera.LoadGuns.Select(g => g.name));
    }
}
