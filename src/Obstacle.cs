/*
 * Plays an obstacle-hit sound, if sound is enabled, whenever a collider tagged "Bullet" enters
 * this object's 2D trigger.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour
{
    private AudioClip AudioObstacle;
	// Use this for initialization
	void Start () {
        AudioObstacle = Resources.Load<AudioClip>("Sound/obstacle_hit");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Bullet")
        {
            StartCoroutine(PlayAudioObstacle());
        }
    }
    IEnumerator PlayAudioObstacle()  //延迟播放打到障碍物的声音
    {
        // Yielding a value waits one frame, so the sound plays on the next frame rather than
        // inside the trigger callback.
        yield return 1;
        if (AudioObstacle != null && DSetting.SoundOpen)
        {
            // The clip plays at a fixed point in front of the scene, not at the obstacle's
            // position.
            AudioSource.PlayClipAtPoint(AudioObstacle, new Vector3(0, 0, -8f));
        }
    }

}
