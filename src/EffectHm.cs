/*
 * Drops a bomb effect: Update moves it down 0.2 units per frame until it reaches PosY, then
 * triggers the explosion animation and schedules destruction after 0.5 s. FixedUpdate applies area
 * damage to zombies within BlowRadius once, when the bomb first reaches PosY, and starts a camera
 * shake.
 */
using UnityEngine;

public class EffectHm : MonoBehaviour
{
    public float BlowRadius = 2;  //爆炸半径
    public float Atk = 15;        //杀伤力度
    public float PosY;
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
        this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y -0.2f,this.transform.position.z);
      }else{
          anim.SetTrigger("explosion");
          Destroy(this.gameObject,0.5f);
      }
	}
    void FixedUpdate(){
        if (this.transform.position.y <= this.PosY && !OnExplosion)
        {
            // The flag makes the damage happen once, even though the landed condition stays true
            // on later fixed steps.
            OnExplosion = true;
            if (BlowRadius > 0)
            {
                // Layer mask 1 limits the overlap to the Default layer, and only colliders tagged
                // "zombie" are hurt.
                Collider2D[] colliders = Physics2D.OverlapCircleAll(this.transform.position,BlowRadius, 1);
                foreach (Collider2D col in colliders) {
                    if (col.tag == "zombie")
                    {
                        col.gameObject.GetComponent<zombie>().Hurt(Atk,this.transform.rotation,false,0);
                    }
                }
            }
            StartCoroutine(leveCamera.OnVibration(1));
        }
    }
}
