/*
 * Cycles the active gun while the pointer is held over this arrow below world y = -1.9. Each arrow
 * keeps its own position in leveCamera.LoadGuns and replaces leveCamera.ActiveGun with that gun in
 * the same place. Next steps forward and Prev steps back, wrapping at both ends.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{

		public bool Next;
		public bool Prev;

		private bool Changing = false;
		private int LoadGunIndex = 0;

		// Use this for initialization
		void Start ()
		{
				// Next starts at the gun after the active one, Prev at the gun before it.
				if (leveCamera.ActiveGunIndex >= leveCamera.LoadGunCount - 1) {
						LoadGunIndex = 0;
			} else {
						LoadGunIndex = leveCamera.ActiveGunIndex + 1;
				}
				// With 3 guns and gun 2 active, Next starts at 0 and Prev at 1.
				if (Prev) {
						LoadGunIndex = leveCamera.ActiveGunIndex > 0 ? leveCamera.ActiveGunIndex - 1 : leveCamera.LoadGunCount - 1;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Input.GetMouseButton (0)) {

						Vector2 screenpos = Input.mousePosition;
						Vector2 worldpos = Camera.main.ScreenToWorldPoint (screenpos);


						// Presses above world y = -1.9 are ignored.
						if (worldpos.y > -1.9f)
								return;



			// The arrow responds within 0.5 world units on either side of its own x.
			if (transform.position.x - 0.5f < worldpos.x) {
					if (worldpos.x < transform.position.x + 0.5f && Next) {
										GameObject.Find ("right_arrow_press").GetComponent<SpriteRenderer> ().enabled = true;

						// Changing allows one swap per press; it is cleared only when the button
						// is released.
						if (!Changing) {
							Changing = true;
							// The new gun takes the old one's position, rotation and parent, and
							// the old gun and its icon are destroyed first.
							Vector3 pos = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.position;

							Quaternion qua = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.rotation;
							Transform trans = leveCamera.ActiveGun.transform.parent;
							Destroy (leveCamera.ActiveGun.GetComponent<gun> ().GunIcon);
							Destroy (leveCamera.ActiveGun);
										leveCamera.ActiveGun = Instantiate (leveCamera.LoadGuns [LoadGunIndex], pos, qua) as GameObject;
										 
							leveCamera.ActiveGun.transform.parent = trans;
							
							DGun.SetActiveGunName (leveCamera.ActiveGun.name);
							// The index advances with wrap, so the next press loads the following
							// gun.
							LoadGunIndex++;
							if (LoadGunIndex >= leveCamera.LoadGunCount) {
											LoadGunIndex = 0;
							}
						}



								}
						}


			if (transform.position.x - 0.5f < worldpos.x) {
				if (worldpos.x < transform.position.x + 0.5f && Prev) {

					GameObject.Find ("left_arrow_press").GetComponent<SpriteRenderer> ().enabled = true;
						if (!Changing) {
							Changing = true;
					
							Vector3 pos = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.position;

							Quaternion qua = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.rotation;
							Transform trans = leveCamera.ActiveGun.transform.parent;
							Destroy (leveCamera.ActiveGun.GetComponent<gun> ().GunIcon);
							Destroy (leveCamera.ActiveGun);
							leveCamera.ActiveGun = Instantiate (leveCamera.LoadGuns [LoadGunIndex], pos, qua) as GameObject;
							leveCamera.ActiveGun.transform.parent = trans;				
							DGun.SetActiveGunName (leveCamera.ActiveGun.name);
							// Prev steps back, wrapping from 0 to the last gun.
							LoadGunIndex--;
							if (LoadGunIndex < 0) {
									LoadGunIndex = leveCamera.LoadGunCount-1;
							}
						}
					


								}
				
						}
			
				} else {

			// Releasing the button re-arms the swap and hides both arrow press sprites.
			Changing = false;
			GameObject.Find ("right_arrow_press").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("left_arrow_press").GetComponent<SpriteRenderer> ().enabled = false;
						
				}
		}

		void OnMouseDown ()
		{
	
	

		}
}
