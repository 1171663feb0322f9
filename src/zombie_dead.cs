using UnityEngine;


public class zombie_dead : MonoBehaviour
{
    private Animator anim;
    void Awake()
    {
        anim = GetComponent<Animator>();
    }
    // Use this for initialization
    void Start()
    {
        anim.SetTrigger("stop");
        // Removed 4 s after it appears.
        Destroy(gameObject, 4.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Color pColor = renderer.material.color;
        // Alpha drops 0.004 per frame. At 60 fps that is about 0.96 over the 4 s lifetime.
        pColor.a -= 4.0f * 0.001f;
        renderer.material.color = pColor;
    }
}
