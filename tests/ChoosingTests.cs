using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Jobs of choosing what to play.</summary>
public class ChoosingTests : SceneTest
{
    static void Reached(int difficulty, int map, int leve)
    {
        Dplayer.PlayerLocalData.PPlayerLeve = new PlayerLeve { Difficulty = difficulty, Map = map, Leve = leve };
        Dplayer.UpdataPlayerData();
    }

    [Fact]
    public void AReachedDifficultyOpensTheLoadingOfItsSceneAndAHigherOneIsGrey()
    {
        Reached(1, 0, 0);
        var root = Root("UI Root");
        foreach (int d in new[] { 1, 2 })
        {
            SelectDiffcult b = Button<SelectDiffcult>(root, "Camera/Anchor/Grid/Diffcult" + d);
            b.DiffcultLeve = d;
            b.JumpScene = "SelectMap";
            b.NormalName = "normal" + d;
            b.GrayName = "gray" + d;
            b.gameObject.AddComponent<DialoguShow>();
        }
        root.SetActive(true);
        Host.Frame();
        SelectDiffcult hard = Find<SelectDiffcult>("Grid/Diffcult2");
        Assert.Equal("gray2", hard.GetComponentInChildren<UISprite>().spriteName);
        Click(hard);
        Host.Frame();
        Assert.Null(GameObject.Find("CommLoading(Clone)"));
        Assert.Equal(0, Dplayer.PlayerLocalLeve.Difficulty);

        SelectDiffcult normal = Find<SelectDiffcult>("Grid/Diffcult1");
        Assert.Equal("normal1", normal.GetComponentInChildren<UISprite>().spriteName);
        Click(normal);
        Assert.Equal(1, Dplayer.PlayerLocalLeve.Difficulty);
        Assert.Equal("SelectMap", Find<CommLoading>("Camera/CommLoading(Clone)").SceneName);
        Host.Frame(5);
        Assert.Equal("SelectMap", Application.loadedLevelName);
    }

    static GameObject MapScreen()
    {
        var root = Root("MapPanel");
        ContineButton go = Button<ContineButton>(root, "Continue", "continue");
        go.SceneName = "SelectLeve";
        go.gameObject.AddComponent<DialoguShow>();
        GameObject maps = Obj(root, "Maps", typeof(UIDraggablePanel), typeof(UIGrid), typeof(MapDragSound), typeof(MapInit));
        maps.GetComponent<UIGrid>().cellWidth = 310;
        maps.GetComponent<MapDragSound>().DragAudio = Resources.Load<AudioClip>("Sound/button");
        for (int i = 0; i < 3; i++)
        {
            GameObject map = Obj(maps, "Map" + i, typeof(Map));
            map.GetComponent<Map>().MapNumber = i;
            map.transform.localPosition = new Vector3(310 * i, 0, 0);
            Sprite(map, "Frame/Background", "map_frame");
            Obj(map, "Frame", typeof(UIButton), typeof(MapFrame));
            Sprite(map, "Content", "map" + i);
            Sprite(map, "TextSprite", "map_text" + i);
            Sprite(map, "ContentLock", "map_lock");
        }
        root.SetActive(true);
        Host.Frame(120);
        return root;
    }

    [Fact]
    public void TheMapListMovesToTheReachedMapAndLocksTheMapsPastIt()
    {
        Reached(0, 1, 3);
        GameObject root = MapScreen();
        Transform maps = root.transform.Find("Maps");
        Assert.Equal(-310f, maps.localPosition.x, 1);
        Assert.Equal(1, root.transform.Find("Continue").GetComponent<ContineButton>().MapIndex);
        Assert.False(maps.Find("Map1/ContentLock").gameObject.activeSelf);
        Assert.True(maps.Find("Map2/ContentLock").gameObject.activeSelf);
        Assert.True(maps.Find("Map2/Frame").GetComponent<MapFrame>().IsLock);
        Assert.Equal(2f, maps.Find("Map1").localScale.x, 2);
        Assert.Equal(1f, maps.Find("Map0").localScale.x);
        Assert.Equal(0.5f, maps.Find("Map0/Content").GetComponent<UISprite>().color.r);
        Assert.Equal(0.5f, maps.Find("Map0/Frame").GetComponent<UIButton>().hover.g);

        Click(maps.Find("Map2/Frame"));
        Host.Frame(120);
        Assert.Equal(-620f, maps.localPosition.x, 1);
        ContineButton go = root.transform.Find("Continue").GetComponent<ContineButton>();
        Assert.Equal("continue_gray", go.GetComponentInChildren<UISprite>().spriteName);
        Click(go);
        Host.Frame();
        Assert.Null(GameObject.Find("CommLoading(Clone)"));
        Assert.Equal(0, Dplayer.PlayerLocalLeve.Map);

        Click(maps.Find("Map1/Frame"));
        Click(go);
        Assert.Equal(1, Dplayer.PlayerLocalLeve.Map);
        Host.Frame(5);
        Assert.Equal("SelectLeve", Application.loadedLevelName);
    }

    [Fact]
    public void ADragPlaysTheDragSoundOnRelease()
    {
        GameObject frame = MapScreen().transform.Find("Maps/Map0/Frame").gameObject;
        frame.SendMessage("OnPress", true);
        Assert.Equal("map_frame_press", frame.GetComponentInChildren<UISprite>().spriteName);
        frame.SendMessage("OnPress", false);
        Host.Frame(2);
        Assert.Empty(Host.Sounds);
        frame.SendMessage("OnDrag");
        frame.SendMessage("OnPress", false);
        Host.Frame(2);
        Assert.Equal(new[] { "button" }, Host.Sounds);
        Assert.Equal("map_frame", frame.GetComponentInChildren<UISprite>().spriteName);
    }

    static GameObject LeveScreen()
    {
        var root = Root("SelectLeve");
        Sprite(root, "Title/Title_text");
        Obj(root, "Init", typeof(SelectLeveInit));
        ContineButton go = Button<ContineButton>(root, "Panel/Continue", "continue");
        go.SceneName = "leve";
        go.gameObject.AddComponent<DialoguShow>().LoadingLeve = true;
        Obj(root, "Panel/Content", typeof(SelectLeveContent));
        for (int i = 0; i < 6; i++)
        {
            GameObject leve = Obj(root, "Panel/Content/Leve" + i);
            Sprite(leve, "Toggle/Background", "count");
            Obj(leve, "Toggle", typeof(UIToggle), typeof(SelectLeveButton));
            Sprite(leve, "Lock/Sprite");
            Sprite(leve, "Grade").gameObject.SetActive(false);
            leve.AddComponent<SelectLeve>().LocalLeveNumber = i;
        }
        root.SetActive(true);
        Host.Frame();
        return root;
    }

    static Transform Leve(GameObject root, int i) { return root.transform.Find("Panel/Content/Leve" + i); }

    [Fact]
    public void LevelsShowLockedCurrentAndGradedAndASecondTapOpensTheLoading()
    {
        Reached(0, 2, 2);
        Dplayer.PlayerLocalLeve.Map = 2;
        PlayerPrefs.SetInt("PassLeve_0_2_0", 1);
        PlayerPrefs.SetInt("PassLeve_0_2_1", 3);
        GameObject root = LeveScreen();
        Assert.Equal("MapTitle3", Find<UISprite>("Title/Title_text").spriteName);
        Assert.Equal("grade_1", Leve(root, 0).Find("Grade").GetComponent<UISprite>().spriteName);
        Assert.True(Leve(root, 1).Find("Grade").gameObject.activeSelf);
        Assert.False(Leve(root, 1).Find("Lock").gameObject.activeSelf);
        Assert.Equal("unlock", Leve(root, 2).Find("Lock/Sprite").GetComponent<UISprite>().spriteName);
        Assert.True(Leve(root, 2).Find("Toggle").GetComponent<UIToggle>().startsActive);
        Assert.Equal(2, root.transform.Find("Panel/Content").GetComponent<SelectLeveContent>().SelectLeveIndex);
        Assert.Equal("count_lock", Leve(root, 4).Find("Toggle/Background").GetComponent<UISprite>().spriteName);
        Assert.Equal("lock", Leve(root, 4).Find("Lock/Sprite").GetComponent<UISprite>().spriteName);

        Click(Leve(root, 4).Find("Toggle"));
        Click(Leve(root, 4).Find("Toggle"));
        ContineButton go = root.transform.Find("Panel/Continue").GetComponent<ContineButton>();
        Assert.Equal("continue_gray", go.GetComponentInChildren<UISprite>().spriteName);
        Click(go);
        Assert.Null(GameObject.Find("LoadingLeve(Clone)"));

        Click(Leve(root, 1).Find("Toggle"));
        Assert.Null(GameObject.Find("LoadingLeve(Clone)"));
        Assert.Equal("continue", go.GetComponentInChildren<UISprite>().spriteName);
        Click(Leve(root, 1).Find("Toggle"));
        Assert.Equal(1, Dplayer.PlayerLocalLeve.Leve);
        Assert.NotNull(GameObject.Find("Panel/LoadingLeve(Clone)"));
    }

    [Fact]
    public void ContinueStartsTheCurrentLevelAndAnEarlierMapIsAllOpen()
    {
        Reached(0, 3, 4);
        Dplayer.PlayerLocalLeve.Map = 1;
        GameObject root = LeveScreen();
        Assert.Equal(0, Dplayer.PlayerLocalLeve.Leve);
        Assert.Equal("count_unlock", Leve(root, 5).Find("Toggle/Background").GetComponent<UISprite>().spriteName);
        Assert.Equal("grade_0", Leve(root, 5).Find("Grade").GetComponent<UISprite>().spriteName);
        Click(Leve(root, 5).Find("Toggle"));
        Click(root.transform.Find("Panel/Continue"));
        Assert.Equal(5, Dplayer.PlayerLocalLeve.Leve);
        Assert.NotNull(GameObject.Find("Panel/LoadingLeve(Clone)"));
    }

    [Fact]
    public void ContinueWithoutATapStartsTheHighlightedLevel()
    {
        Reached(1, 3, 2);
        Dplayer.PlayerLocalLeve.Map = 3;
        Click(LeveScreen().transform.Find("Panel/Continue"));
        Assert.Equal(0, Dplayer.PlayerLocalLeve.Leve);
        Host.Clear();
        Dplayer.PlayerLocalLeve.Difficulty = 1;
        Click(LeveScreen().transform.Find("Panel/Continue"));
        Assert.Equal(2, Dplayer.PlayerLocalLeve.Leve);
        Assert.NotNull(GameObject.Find("Panel/LoadingLeve(Clone)"));
    }

    [Fact]
    public void LoadingShowsATipFillsTheBarAndATapThenLoadsTheLevel()
    {
        bool built = false;
        Host.Scenes["leve"] = () => built = true;
        var root = Root("Panel");
        root.SetActive(true);
        var loading = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRes/LoadingLeve"));
        loading.transform.parent = root.transform;
        Host.Frame();
        LoadTips tips = JsonMapper.ToObject<LoadTips>(Resources.Load<TextAsset>("SysData/LoadTips").text);
        string text = Find<UILabel>("Content/DecLabel").text;
        Tip tip = tips.LoadTip.Single(t => text.StartsWith("[fed902]" + t.Title + "[-]"));
        string[] lines = text.Substring(("[fed902]" + tip.Title + "[-]").Length).Split('\n');
        Assert.True(lines.Length > 1);
        Assert.All(lines.Take(lines.Length - 1), l => Assert.Equal(22, l.Length));
        Assert.Equal(tip.Descrip, string.Concat(lines));
        UISprite sprite = Find<UISprite>("Content/TipSprite");
        Assert.Equal(tip.SpriteName, sprite.spriteName);
        Assert.Same(Resources.Load("UIRes/UITexture/" + tip.ObjectName, typeof(UIAtlas)), sprite.atlas);

        Host.Frame();
        Assert.InRange(Find<UISprite>("LoadBar/Bar").fillAmount, 0.1f, 0.89f);
        Click(loading.transform.Find("ShadeTexture"));
        Host.Frame(10);
        Assert.False(built);
        Assert.Equal(1f, Find<UISprite>("LoadBar/Bar").fillAmount);
        Assert.True(loading.transform.Find("Content/ContinueLabel").gameObject.activeSelf);
        Click(loading.transform.Find("ShadeTexture"));
        Host.Frame();
        Assert.True(built);
        Assert.Equal("leve", Application.loadedLevelName);
    }
}
