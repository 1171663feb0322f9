/*
 * Short-lived expanding pulse: each frame it grows by 0.05 in x and y and lowers the alpha of its
 * own colour and its wave_fat_zombie child's colour by 0.02. It destroys itself after 0.3 seconds.
 */
using UnityEngine;


public class wave_missile : MonoBehaviour
{
    private SpriteRenderer green_missile;
    private Color yellow_color;
    private Color green_color;

    void Awake()
    {
        green_missile = transform.Find("wave_fat_zombie").GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        yellow_color = renderer.material.color;
        green_color = green_missile.renderer.material.color;
        Destroy(gameObject, 0.3f);
    }

    void Update()
    {
        float x = transform.localScale.x + 0.05f;
        float y = transform.localScale.y + 0.05f;
        transform.localScale = new Vector2(x, y);
        yellow_color.a -= 0.02f;
        green_color.a -= 0.02f;
        renderer.material.color = yellow_color;
        green_missile.renderer.material.color = green_color;
    }
}
