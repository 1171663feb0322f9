using UnityEngine;

/// <summary>
/// Has no behaviour. Attaching it only adds an empty component.
/// </summary>
public class ButtonMore : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
