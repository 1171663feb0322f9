using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty host and empty stored data, and builds the objects its scene
/// would hold: under an inactive root, so that Awake runs once the fields are set, as in a scene.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Dplayer.LoadPlayerData();
        Dplayer.PlayerLocalLeve = new LocalLeve();
        NGUITools.soundVolume = 1;
        DJob.HasReward();
        DGun.InitLoadedGun();
        DSkill.Init();
    }

    /// <summary>No script threw along the way.</summary>
    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    protected static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>The object at path under root, made with its missing parents, with the scripts added.</summary>
    protected static GameObject Obj(GameObject root, string path, params Type[] scripts)
    {
        Transform t = root.transform;
        foreach (string part in path.Split('/'))
        {
            Transform next = t.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.parent = t;
            }
            t = next;
        }
        foreach (Type s in scripts) t.gameObject.AddComponent(s);
        return t.gameObject;
    }

    /// <summary>A button: the script at path and a "Background" sprite under it.</summary>
    protected static T Button<T>(GameObject root, string path, string sprite = "button") where T : Component
    {
        Sprite(root, path + "/Background", sprite);
        return Obj(root, path, typeof(T)).GetComponent<T>();
    }

    protected static UISprite Sprite(GameObject root, string path, string name = null)
    {
        UISprite s = Obj(root, path).GetComponent<UISprite>() ?? Obj(root, path, typeof(UISprite)).GetComponent<UISprite>();
        s.spriteName = name;
        return s;
    }

    protected static UILabel Label(GameObject root, string path)
    {
        return Obj(root, path, typeof(UILabel)).GetComponent<UILabel>();
    }

    protected static void Click(Component c)
    {
        c.gameObject.SendMessage("OnPress", true);
        c.gameObject.SendMessage("OnClick");
    }

    protected static T Find<T>(string path) where T : class
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }
}
