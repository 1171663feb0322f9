/*
 * Spawns zombies here every 2 to 2.5 seconds, starting after one second, taking each prefab from
 * the InitMap two levels up and placing the copy under ZombiePool.
 */
using UnityEngine;

public class export : MonoBehaviour
{
	public float outDelay = 2f;
	private Transform father;
	private ZombiePool pool;

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start()
	{
		outDelay = Random.Range (2f, 2.5f);
		father = GameObject.Find ("ZombiePool").transform;
		InvokeRepeating("OutZombie", 1f, outDelay);
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	void OutZombie()
	{
		GameObject obj = transform.parent.parent.GetComponent<InitMap>().GetZombie();
		float PosZ = transform.parent.parent.GetComponent<InitMap>().DefaulZombieZ;
		if (obj != null) {
			GameObject clone = Instantiate(obj, new Vector3(transform.position.x, transform.position.y, PosZ), transform.rotation) as GameObject;
			clone.transform.parent = father;
			clone.name = obj.name;
				}
		else {
			// A null prefab means none are left, so spawning stops and this spawner removes
			// itself.
			CancelInvoke("OutZombie");
			Destroy(gameObject);
				}

	}
}
