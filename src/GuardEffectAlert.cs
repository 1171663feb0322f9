/*
 * Works as a targeting marker for the bomb and nuke skills. While the mouse button or touch is
 * held, it follows the pointer in world space; on release it hides and launches the selected
 * skill. Bomb starts a repeating CreatBomb call that drops Number bombs in a widening random
 * spread around a point 3 units above the release position. Nuke spawns one nuke at that point.
 * Either way, the effects are set to fall back down to the release height.
 */
using UnityEngine;

public class GuardEffectAlert : MonoBehaviour
{
    public GameObject[] Effects;
    public bool Bomb;
    public bool Nuke;
    public int Number;
    public float Radius;
    private Vector3 Pos;
    private Vector3 NewPos;
    private float BaseX;
    private float BaseY;
    private float RandX;
    private float RandY;
    
    
	// Use this for initialization
	void Start()
    {
       
    }
	
    // Update is called once per frame
	void Update () {
	    if(Input.GetMouseButton(0)){
           Vector2 touch = Input.mousePosition;
           Vector2 pos = Camera.main.ScreenToWorldPoint(touch);
           this.transform.position = new Vector3(pos.x,pos.y,5f);
        }else{
            this.GetComponent<SpriteRenderer>().enabled = false;
            leveCamera.OnButton = false;
            if(Bomb){
               Pos = this.transform.position;
               Pos.y += 3;
               NewPos = Pos;
               BaseX = 0.5f;
               BaseY = 0.1f;
               // The first bomb comes after 0.2 s and then one every 0.2 s; clearing Bomb stops
               // later frames from starting a second repeat.
               InvokeRepeating("CreatBomb",0.2f,0.2f);
               Bomb = false;
            }
            if (Nuke)
            {
                Pos = this.transform.position;
                Pos.y += 3;
                GameObject NukeBomb = (GameObject)Instantiate(Effects[1], Pos, this.transform.rotation);
                NukeBomb.GetComponent<EffectTr>().PosY = Pos.y - 3;
                // Damage and radius scale with Number, using integer division for Atk: Number 30
                // gives Atk 12 and BlowRadius 3.
                NukeBomb.GetComponent<EffectTr>().Atk = Number /2-3;
                NukeBomb.GetComponent<EffectTr>().BlowRadius = Number/30f + 2;
                Nuke = false;//关闭触发
                Destroy(this.gameObject);
            }
        }

	}
    void CreatBomb()
    {
            GameObject Bomb = (GameObject)Instantiate(Effects[0], NewPos, this.transform.rotation);
            Bomb.GetComponent<EffectHm>().PosY = NewPos.y - 3;
            // Whenever the remaining count is a multiple of 5, the spread widens by 0.5
            // horizontally and 0.1 vertically, so later bombs scatter further.
            if (Number % 5 == 0) { 
               BaseX += 0.5f;
               BaseY += 0.1f;
            }
            // The last bomb skips choosing a new position because none follows it.
            if(Number > 1){
            RandX = Random.Range(Pos.x-BaseX,Pos.x+BaseX);
            RandY = Random.Range(Pos.y-BaseY,Pos.y+BaseY);
            NewPos.x = RandX;
            NewPos.y = RandY;
                   
            }
            Number -= 1;
            // When the count runs out, the repeat stops, the "Fireball" cooldown starts and the
            // marker is removed.
            if (Number <= 0)
            {
                CancelInvoke("CreatBomb");
                SkillLeve.BeginCD("Fireball");
                Destroy(this.gameObject);
            }
    }
}
