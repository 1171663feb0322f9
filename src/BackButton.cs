/*
 * Returns to the scene named in BackScene on click or when Escape goes down, showing PressName
 * while the button is held and NormalName after the click.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public string NormalName = "back";
    public string PressName = "back_press";
    public string BackScene;
    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (BackScene != string.Empty) Application.LoadLevel(BackScene);
        }
    }
    void OnClick()
    {
        GetComponentInChildren<UISprite>().spriteName = NormalName;
        if (BackScene != string.Empty) Application.LoadLevel(BackScene);
    }
    void OnPress()
    {
        GetComponentInChildren<UISprite>().spriteName = PressName;
    }
}
