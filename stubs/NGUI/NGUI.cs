// Replacement for NGUI, the UI library the screens are built with: a small working version of the
// members the game's scripts call (widgets hold their values, tweens run and call back, the
// spring panel moves its object, sprite animations cycle names). It is not NGUI's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1;
    public UIAtlas atlas;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISpriteData
{
    public string name;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
}

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
}

public class UIDraggablePanel : MonoBehaviour { }

/// <summary>Moves its object's local position toward the target, then calls onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target;
    public float strength = 10;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 now = transform.localPosition;
        // Each frame closes the same share of the gap, 1 - exp(-strength/60), about 15% at
        // strength 10, whatever the frame time, unlike NGUI's spring, which uses the real delta
        // time.
        now = Vector3.Lerp(now, target, 1 - (float)Math.Exp(-strength / 60f));
        if ((now - target).sqrMagnitude < 0.01f)
        {
            now = target;
            enabled = false;
        }
        transform.localPosition = now;
        if (!enabled && onFinished != null) onFinished();
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback callback) { this.callback = callback; }
    public void Execute() { callback(); }
    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
}

/// <summary>Runs from 0 to 1 over duration (after delay) and back when toggled; on finishing it
/// calls onFinished and sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public float delay;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor, waited;
    bool forward = true;

    protected abstract void Sample(float t);

    public void Play(bool forward = true) { this.forward = forward; enabled = true; }
    public void Reset() { factor = forward ? 0 : 1; waited = 0; Sample(factor); }
    public void Toggle() { forward = factor <= 0; enabled = true; }

    void Update()
    {
        // With ignoreTimeScale on, each frame counts as 1/60 s in this stub, unlike NGUI, which
        // uses the real elapsed time.
        float dt = ignoreTimeScale ? 1 / 60f : Time.deltaTime;
        if (waited < delay) { waited += dt; return; }
        factor += (forward ? 1 : -1) * (duration > 0 ? dt / duration : 1);
        if (factor < 1 && factor > 0) { Sample(factor); return; }
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        enabled = false;
        foreach (EventDelegate d in new List<EventDelegate>(onFinished)) d.Execute();
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
    }

    internal void Restart() { factor = 0; waited = 0; forward = true; enabled = true; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = from + (to - from) * t; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tw = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tw.from = go.transform.localScale;
        tw.to = scale;
        tw.duration = duration;
        tw.Restart();
        return tw;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void Sample(float t) { transform.localPosition = from + (to - from) * t; }
}

/// <summary>Plays its clip when its object is clicked.</summary>
public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1;
    void OnClick() { NGUITools.PlaySound(audioClip, volume, 1); }
}

/// <summary>Cycles the sprite's name through the atlas' sprite names at framesPerSecond.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    float elapsed;
    int index;

    void Update()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null || sprite.atlas == null || sprite.atlas.spriteList.Count == 0 || framesPerSecond <= 0) return;
        elapsed += Time.deltaTime;
        if (elapsed < 1f / framesPerSecond) return;
        elapsed = 0;
        // Cycles through every sprite of the atlas, whereas NGUI's animation picks only the
        // sprites matching its name prefix.
        index = (index + 1) % sprite.atlas.spriteList.Count;
        sprite.spriteName = sprite.atlas.spriteList[index].name;
    }
}

public static class NGUITools
{
    public static float soundVolume = 1;

    public static AudioSource PlaySound(AudioClip clip, float volume = 1, float pitch = 1)
    {
        // In this stub it only records the clip's name in Host.Sounds and returns null, whereas
        // NGUI plays the clip through an AudioSource and returns it.
        if (clip != null && volume * soundVolume > 0.01f) Host.Sounds.Add(clip.name);
        return null;
    }
}
