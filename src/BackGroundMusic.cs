/*
 * Plays background music that follows DSetting.MusicOpen, checking it every fifth frame to start
 * or stop the AudioSource. Outside the level (OnLeve false), the first instance is kept across
 * scene loads through a static reference. Inside the level, a copy destroys itself at start when
 * music is off. IsStop overrides the setting and holds the music stopped.
 */
using UnityEngine;

public class BackGroundMusic : MonoBehaviour
{
    public bool OnLeve;
    public bool IsStop;
    private static BackGroundMusic Kept;
    void Awake()
    {
        IsStop = false;
        if (!OnLeve)
        {
            // Outside the level scene, one player survives scene loads; a scene's own copy of it
            // goes once another is kept.
            if (Kept != null)
            {
                Destroy(gameObject);
                return;
            }
            Kept = this;
            DontDestroyOnLoad(transform.gameObject);
        }
        if (DSetting.MusicOpen)
        {
            audio.Play();
        }
        else
        {
            audio.Stop();
            if (OnLeve) Destroy(gameObject);
        }
    }
    void Start()
    {

    }

    void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            if (IsStop)
            {
                audio.Stop(); return;
            }
            if (DSetting.MusicOpen && !audio.isPlaying)
            {
                audio.Play();
            }

            if (!DSetting.MusicOpen && audio.isPlaying) audio.Stop();
        }
    }
    public void StopMusic()
    {
        audio.Stop();
    }
}
