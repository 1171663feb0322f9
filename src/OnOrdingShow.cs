using UnityEngine;

public class OnOrdingShow : MonoBehaviour {
public Transform Father;string DialoguePath="UIRes/OnOrding";
// Use this for initialization
void Start () {}
// Update is called once per frame
void Update () {}
void OnClick(){}
/// <summary>
/// Does nothing without Father. The name "OnOrding" is what Mall.AndroidCloseOnOrding looks up.
/// Scale is reset to 1 after parenting.
/// </summary>
public void Open() {if(Father==null)return;GameObject prefab=Resources.Load<GameObject>(DialoguePath);GameObject temp=Instantiate(prefab) as GameObject;temp.transform.parent=Father;temp.name="OnOrding";temp.transform.localScale=new Vector3(1f,1f,1f);}}
