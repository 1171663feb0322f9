/*
 * Loads the background for the player's world and map, so World 1 Map 2 loads
 * "Prefabs/maps/World1/Map2". It places the map at z 100 under this object and moves the map's
 * "Shade" child here at z 10.
 */
using UnityEngine;

public class backgroud : MonoBehaviour
{
		private GameObject map;
		// Use this for initialization
		void Start ()
		{
				string path = "Prefabs/maps/";

				path += "World" + Dplayer.PlayerLocalLeve.World + "/";
				path += "Map" + Dplayer.PlayerLocalLeve.Map; 
				GameObject backg = Resources.Load<GameObject> (path);
				Vector3 pos = new Vector3 (transform.position.x, transform.position.y, 100);
				
				GameObject map = Instantiate (backg, pos, transform.rotation) as GameObject;

		Transform shadow = map.transform.Find ("Shade");
		shadow.parent = transform;		
		Vector3 shadowpos = shadow.position;
		shadowpos.z = 10;
		shadow.position= shadowpos;

		map.GetComponent<SpriteRenderer>().transform.parent = transform;
		// Frees loaded assets that are no longer referenced.
		Resources.UnloadUnusedAssets();
		}


		// Update is called once per frame
		void Update ()
		{
	
		}
}
