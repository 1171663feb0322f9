using UnityEngine;


/// <summary>
/// Has no behaviour. Attaching it only adds an empty component.
/// </summary>
public class zombie_bool : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
