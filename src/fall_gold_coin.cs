/*
 * Shows a short text such as "+2$" by moving and enabling child sprites named after each
 * character, then floats it up or, with rigid, throws it; it is gone within one second.
 */
using UnityEngine;

public class fall_gold_coin : MonoBehaviour 
{
	public string str = "+2$";
	public bool rigid = false;
	private Vector3 coin_pos;
	private Transform Tran;
	private Vector3 OrgPos;

	void Awake()
	{
		char[] carr = str.ToCharArray ();
		Tran = transform;
		float position = 0F;
		foreach (char cc in carr) {
			float slot = cc;
			string objName = "golden_";
			if (cc == '$') {
				objName += "doller";
				slot = 10;
			} else if (cc == '+') {
				objName += "plus";
				slot = -1;
			} else if (cc == '-') {
				objName += "minus";
				slot = -2;
			} else if (cc == '/') {
				objName += "sprit";
			} else {
				objName += cc;
				slot -= 48;
			}
			// Each glyph moves left by (slot minus its index) times 0.2: for "+2$", the plus moves
			// 0.2 right, the 2 moves 0.2 left and the dollar 1.6 left.
			slot -= position;
			float oldx = Tran.Find(objName).position.x;
			float oldy = Tran.Find(objName).position.y;
			
			oldx -= slot * 0.2F;
			Tran.Find(objName).position = new Vector2(oldx, oldy);
			Tran.Find(objName).GetComponent<SpriteRenderer>().enabled = true;
			position += 1F;
		}
	}

	void Start()
	{
		if (rigid) {
			rigidbody2D.AddForce(new Vector2(-80F, 150F));
		}
		OrgPos = Tran.position;
		coin_pos = Tran.position;
		Destroy (gameObject, 1F);
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Time.timeScale == 0F) {
			return;
				}
		if (!rigid) {
			if (coin_pos.y > OrgPos.y + 1){
				Destroy(gameObject);
					}
			else{
				// At 0.01 per frame the rise of one unit takes 100 frames, unless the one-second
				// timer fires first.
				coin_pos.y += 0.01F;
				Tran.position = coin_pos;
					}
		}
	}
}
