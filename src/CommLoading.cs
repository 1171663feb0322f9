/*
 * Loading screen that starts an async load of SceneName in Start. Each frame it copies the
 * operation's progress into the LoadBar sprite's fill amount, so the bar moves from 0 toward 1
 * while the scene loads.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class CommLoading : MonoBehaviour
{
    public string SceneName;
    private AsyncOperation async;
    private UISprite Bar;
    private bool OnLoading;
    void Start()
    {
        Bar = transform.Find("Content/LoadBar/Bar").GetComponent<UISprite>();
        Bar.fillAmount = 0;
        if (SceneName != null && SceneName != string.Empty)
        {
            OnLoading = true;
            // The coroutine runs up to its first yield inside this call, so async is assigned
            // before Update reads it.
            StartCoroutine(loadScene(SceneName));
        }

    }

    void Update()
    {
        if (OnLoading)
        {
            Bar.fillAmount = async.progress;
        }

    }
    IEnumerator loadScene(string Name)
    {
        async = Application.LoadLevelAsync(Name);
        yield return async;
    }
}
