/*
 * Counts down a revive prompt. Awake pauses game time, and Start shows 5 and plays a one-second
 * scale tween that ignores the time scale. Each finished tween calls CDRepeat, which lowers the
 * count by one, sets the label's scale to 2 and replays the tween, so the number shrinks back each
 * second. After the label reaches 0, the next finished tween calls EndCD, which shows the Defeat
 * screen the same way ReCancelButton does.
 */
using UnityEngine;

public class RecoverCD : MonoBehaviour {
    private UILabel Label;
    private int CDseconds = 5;
    private TweenScale Tween;
    private bool IsPause;
	// Use this for initialization
    void Awake()
    {
        Time.timeScale = 0;
    }
	void Start () {
        Label = this.GetComponent<UILabel>();
        Label.text = CDseconds.ToString();
        playTween();
	}
    private void playTween()
    {
        Tween = TweenScale.Begin(this.gameObject,1,new Vector3(1, 1, 1));
        Tween.ignoreTimeScale = true;
        Tween.delay = 0;
        Tween.eventReceiver = this.gameObject;
        Tween.callWhenFinished = "CDRepeat";
        Tween.Play();
    }
	
	// Update is called once per frame
	void Update () {
	}
    private void CDRepeat()
    {
        if (CDseconds > 0)
        {
            // While paused, no tween is replayed, so the countdown stops until OnContinue starts a
            // new one.
            if (IsPause)
            {
                return;
            }
            CDseconds--;
            Label.text = CDseconds.ToString();
            transform.localScale = new Vector3(2,2,2);
            Tween = null;
            playTween();
        }
        else
        {
            EndCD();
        }
    }
    public void OnPause()
    {
        IsPause = true;
    }
    public void OnContinue()
    {
        IsPause = false;
        // Leaves the count unchanged and replays one tween, whose finish resumes the counting.
        playTween();
    }
    private void EndCD()
    {
        this.transform.parent.parent.Find("Defeat").gameObject.SetActive(true);
        // The label is hidden before its parent dialog is destroyed, and Defeat, a sibling of that
        // dialog, stays active.
        this.gameObject.SetActive(false);
        if (DSetting.SoundOpen)
        {
            GameObject Failure = Resources.Load<GameObject>("UIRes/FailureMusic");
            Instantiate(Failure);
            GameObject.Find("BackgroundMusic").GetComponent<BackGroundMusic>().IsStop = true;
        }
        Destroy(this.transform.parent.gameObject);
    }
}
