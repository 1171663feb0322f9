using UnityEngine;

public class GoodButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public bool IsSales ;
	public  int Price ;

	public  string  GoodType ="Diamond" ;

	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		// Passes this good's price and currency to the Buy panel three levels up.
		transform.parent.parent.parent.Find("Buy").GetComponentInChildren<Order>().SetSelect(Price,GoodType);

	}
}
