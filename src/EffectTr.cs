/*
 * Drops a nuke effect that falls 0.1 units per frame to PosY, then plays its explosion, starts the
 * "Nuke" skill cooldown and is destroyed after 1.2 s. On first landing, FixedUpdate spawns the
 * ClearWave prefab at z = -1 carrying this effect's Atk and shakes the camera with strength 2,
 * compared with 1 for the bomb.
 */
using UnityEngine;

public class EffectTr : MonoBehaviour
{
    public float BlowRadius = 2;  //爆炸半径
    public float Atk = 15;        //杀伤力度
    public float PosY;
    public GameObject ClearWave;
    private bool OnExplosion;
    private Animator anim;
	// Use this for initialization
	void Awake () {
        anim = GetComponent<Animator>();
	}
	
    void Start()
    {
        
    }
	// Update is called once per frame
	void Update () {
	  if(this.transform.position.y > this.PosY){
        this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y -0.1f,this.transform.position.z);
      }else{
          anim.SetTrigger("explosion");
          SkillLeve.BeginCD("Nuke");

          Destroy(this.gameObject,1.2f);
      }
	}
    void FixedUpdate(){
        if (this.transform.position.y <= this.PosY && !OnExplosion)
        {
            OnExplosion = true;
            Vector3 Pos = this.transform.position;
            Pos.z = -1;
            GameObject Wave = (GameObject)Instantiate(ClearWave, Pos, this.transform.rotation);
            // Damage is handed to the spawned wave's nuclear_wave component rather than applied
            // here.
            Wave.GetComponent<nuclear_wave>().Atk = Atk;
            StartCoroutine(leveCamera.OnVibration(2));
        }
    }
}
