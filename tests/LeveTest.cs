using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the level scene ("leve") with the objects its scripts look up, and loads it.
/// </summary>
public abstract class LeveTest : SceneTest
{
    /// <summary>Loads level leve of map; without waves InitMap spawns nothing. Map stories are
    /// marked as told unless story is set.</summary>
    protected static void LoadLeve(int leve = 0, int map = 0, bool waves = true, bool story = false)
    {
        Dplayer.PlayerLocalLeve.Leve = leve;
        Dplayer.PlayerLocalLeve.Map = map;
        if (!story) PlayerPrefs.SetInt("StoryMap", 7);
        DLeve.LiveZombieNmb = DLeve.CreatedNumb = DLeve.WillCreateNumb = DLeve.LeveZombieTotall = 0;
        Host.Scenes["leve"] = () => BuildLeve(waves);
        Application.LoadLevel("leve");
        Host.Frame();
    }

    protected static GameObject Load(string path) { return Resources.Load<GameObject>("Prefabs/" + path); }

    static void BuildLeve(bool waves)
    {
        var root = Root("Leve");
        Obj(root, "LeveCamera", typeof(leveCamera));
        Obj(root, "Player", typeof(player)).tag = "Player";
        Obj(root, "Player/hero", typeof(Animator), typeof(hero));
        InitMap map = Obj(root, "camera/mapRes", typeof(InitMap)).GetComponent<InitMap>();
        Obj(root, "camera/mapRes/ExportPool");
        map.ZombieExport = Load("export");
        map.ExportPos = new[] { new Vector2(-1.5f, 3), new Vector2(0, 3), new Vector2(1.5f, 3) };
        map.enabled = waves;
        ZombiePool pool = Obj(root, "ZombiePool", typeof(ZombiePool)).GetComponent<ZombiePool>();
        pool.Hurt = Load("effects/hurt");
        pool.Deads = new[] { Load("effects/zombie_dead") };
        pool.FatZombieDead = Load("effects/fat_dead");
        pool.GoldEffect = Load("effects/gold");
        pool.FallGold = Load("fall_coin");
        pool.Dizzy = Load("effects/dizzy");
        Obj(root, "Wall", typeof(Wall));
        Obj(root, "Background", typeof(backgroud));
        Obj(root, "Anchor/Panel/Batter", typeof(TweenScale));
        Label(root, "Anchor/Panel/Batter/Label");
        Label(root, "Anchor/Panel/BatterReward/LabelBatter");
        Label(root, "Anchor/Panel/BatterReward/LabelGold");
        Sprite(root, "Anchor/Panel/Progress/TitleSprite");
        Label(root, "Anchor/Panel/Progress/TitleSprite/Label");
        Obj(root, "Anchor/Panel/Progress/Bar", typeof(UISprite), typeof(ProgressBar));
        Obj(root, "Anchor/Panel/Progress/Card", typeof(ProgressCard));
        Obj(root, "Anchor/Panel/Dialogue");
        Label(root, "Anchor/Panel/Blood/Label");
        Sprite(root, "Anchor/Panel/Blood/Blood");
        Obj(root, "Anchor/Panel/Blood/AlertAddBlood").SetActive(false);
        Obj(root, "Anchor/Panel/Blood", typeof(UIPlayBlood));
        foreach (string side in new[] { "Left", "Right", "HelpMe" }) Obj(root, "Anchor/Panel/Injury/" + side);
        Obj(root, "Anchor/Panel/Injury", typeof(SufferInjury));
        Sprite(root, "Anchor/Panel/Foot/Right/GunIcon");
        Obj(root, "Anchor/Panel/Foot/Right/ChangeGuide").SetActive(false);
        Obj(root, "Anchor/Panel/Foot/Right/CDLabel", typeof(UILabel), typeof(CDLabel)).SetActive(false);
        Obj(root, "Anchor/Panel/Foot/Right", typeof(LeveGuide)).GetComponent<LeveGuide>().Gun = true;
        Button<ChangGun>(root, "Anchor/Panel/Foot/Right/RightButton", "right").Right = true;
        Button<ChangGun>(root, "Anchor/Panel/Foot/Left/LeftButton", "left").Left = true;
        foreach (string skill in new[] { "Fireball", "Nuke", "Freeze" })
        {
            string at = "Anchor/Panel/Foot/Left/Skill/" + skill;
            Sprite(root, at + "/Animation").atlas = Resources.Load<UIAtlas>("UIRes/UITexture/UI_Common");
            Obj(root, at + "/CDbar", typeof(UISprite), typeof(SkillCDBar)).GetComponent<SkillCDBar>().CDtime = 1;
            foreach (string part in new[] { "Light", "Lock", "SkillGuide" }) Obj(root, at + "/" + part).SetActive(false);
            Obj(root, at, typeof(LeveGuide)).GetComponent<LeveGuide>().Skill = true;
            SkillButton button = Obj(root, at + "/Button", typeof(SkillButton), typeof(OnOrdingShow)).GetComponent<SkillButton>();
            button.SkillName = skill;
            button.EffectAlert = Load(skill == "Freeze" ? "skills/freeze" : "skills/alert");
            typeof(SkillButton).GetField(skill).SetValue(button, true);
        }
        Obj(root, "Anchor/Panel/Foot/Left/Skill", typeof(SkillLeve));
        Obj(root, "Anchor/Panel", typeof(UILevePanel));
        Obj(root, "Mall", typeof(LeveMall));
        Obj(root, "BackgroundMusic", typeof(AudioSource), typeof(BackGroundMusic)).GetComponent<BackGroundMusic>().OnLeve = true;
        root.SetActive(true);
    }

    /// <summary>A zombie of the given prefab with its stats, under the zombie pool.</summary>
    protected static zombie Zombie(Vector3 pos, float hp = 6, float force = -3, string name = "World0/zombie_normal")
    {
        GameObject prefab = Load("zombies/" + name);
        zombie z = prefab.GetComponent<zombie>();
        z.HP = hp;
        z.Force = force;
        z.Attack = 2;
        z.coins = 2;
        var clone = (GameObject)Object.Instantiate(prefab, pos, Quaternion.identity);
        clone.name = prefab.name;
        clone.transform.parent = GameObject.Find("ZombiePool").transform;
        return clone.GetComponent<zombie>();
    }

    protected static zombie[] Zombies() { return GameObject.Find("ZombiePool").GetComponentsInChildren<zombie>(); }

    /// <summary>Runs what needs money with plenty of it, then gives the player's wealth back.</summary>
    static void Rich(System.Action act)
    {
        int gold = Dplayer.PlayerLocalData.GoldCoin, diamond = Dplayer.PlayerLocalData.Diamond;
        Dplayer.PlayerLocalData.GoldCoin = Dplayer.PlayerLocalData.Diamond = 1000000;
        act();
        Dplayer.PlayerLocalData.GoldCoin = gold;
        Dplayer.PlayerLocalData.Diamond = diamond;
        Dplayer.UpdataPlayerData();
    }

    protected static void Own(params string[] guns)
    {
        Rich(() => { foreach (string gun in guns) { DGun.BuyGun(gun); DGun.AddLoadedGun(gun); } });
    }

    protected static void Skill(string name, int leve)
    {
        Rich(() => { for (int i = 0; i < leve; i++) DSkill.UpSkill(name, "Gold"); });
    }

    protected static void Touch(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(0, true);
    }
}
