/*
 * Scales this object once in Awake to fit the screen against an 854×480 reference size. Vertical
 * scales by the height ratio and Horizontal by the width ratio. Otherwise, with Both set and a
 * screen narrower in aspect than the reference, it scales by the larger ratio times an aspect
 * correction. Wider screens are left unscaled in that mode.
 */
using UnityEngine;

public class UIAdaptation : MonoBehaviour
{
    public bool Horizontal;
    public bool Vertical;
    public bool IsMall; //是否是商城
    public bool Both = true;
    public float standard_width = 854;
    public float standard_height = 480;
    private float device_width;
    private float device_height;


    void Awake()
    {
        device_width = Screen.width;
        device_height = Screen.height;
        SetCameraSize();
    }
    void Start()
    {

    }

    void Update()
    {

    }
    void SetCameraSize()
    {
        float ScaleH = device_height / standard_height;//竖
        float ScaleW = device_width / standard_width;//横

        float DeviceWHAspect = device_width / device_height;
        float StandWHAspect = standard_width / standard_height;


        if (Vertical)
        {
            transform.localScale = transform.localScale * ScaleH;
        }
        else if (Horizontal)
        {
            transform.localScale = transform.localScale * ScaleW;
        }
        else if (Both && DeviceWHAspect < StandWHAspect)
        {
            // Example for 960×720: device aspect 1.333 against 1.779 gives Temp ≈ 1.334; ScaleH
            // 1.5 exceeds ScaleW ≈ 1.124, so the scale is multiplied by 1.5 × 1.334 ≈ 2.0.
            float Temp = StandWHAspect / DeviceWHAspect;
            //商城摄像机调整特殊处理
            if (!IsMall)
            {
                // In the leve scene, for anything but the mall, the correction is inverted and
                // shrinks instead of enlarging.
                if (Application.loadedLevelName == "leve") Temp = 1.0f / Temp;
            }
            if (ScaleH < ScaleW)
            {
                transform.localScale = transform.localScale * ScaleW * Temp;
            }
            else
            {
                transform.localScale = transform.localScale * ScaleH * Temp;
            }
        }
    }
}
