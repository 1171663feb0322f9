// Stand-in for the Unity engine (4.x API): animators, renderers, audio and the bridge to the
// Android activity. The activity here is a stand-in too: it logs each call, answers every order
// unpaid on the next frame and never pays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Keeps triggers, bools and speed; it plays no animation.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Host.Sounds.Add(clip != null ? clip.name : name); }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            if (clip != null) Host.Sounds.Add(clip.name);
        }
    }

    public class AndroidJavaObject
    {
        /// <summary>Every call the activity received, as "Method(arg,arg,...)".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>Logs the call; "OnOrder"(fee, goodType, objectName, callback, extra) answers "goodType&amp;0" next frame.</summary>
        public void Call(string methodName, params object[] args)
        {
            string line = methodName + "(" + string.Join(",", args) + ")";
            Calls.Add(line);
            Debug.Log("Android activity: " + line);
            if (methodName == "OnOrder" && args.Length >= 4)
            {
                string goodType = args[1] + "", target = args[2] + "", callback = args[3] + "";
                Host.nextFrame.Add(() => GameObject.Find(target)?.SendMessage(callback, goodType + "&0"));
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)activity;
            return default(T);
        }
    }
}
