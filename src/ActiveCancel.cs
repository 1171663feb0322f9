/*
 * Swaps a button's child sprite to a pressed variant while held, then on click restores it and
 * loads the SelectLeve scene.
 */
using UnityEngine;
/// <summary>
/// 返回提示按钮的脚本，需要另外一个按钮的脚本进行注入
/// </summary>
public class ActiveCancel : MonoBehaviour
{
    private string PressName;
    private string NormalName;

    void Start()
    {
        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        // The pressed sprite name is the normal one plus a suffix, e.g. btn gives btn_press.
        PressName = NormalName + "_press";
    }

    void Update()
    {

    }

    void OnPress()
    {
        if (PressName != null) GetComponentInChildren<UISprite>().spriteName = PressName;
    }
    void OnClick()
    {
        if (NormalName != null) GetComponentInChildren<UISprite>().spriteName = NormalName;
        Application.LoadLevel("SelectLeve");
    }
}
