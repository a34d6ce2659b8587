/*
 * A player-controlled fighter. TobiramControll buttons call MoveR, MoveL, Move0, Jumpp, Attackk
 * and the Skill methods. MoveR and MoveL set R and L flags, which Update turns into horizontal
 * velocity while activee is true, hurt and die are false and dinh is clear. Update also runs the
 * timed att, the sk1 and sk3 durations and the hurt drains, and Animm copies the flags to the
 * Animator. Skill1 clears activee, and the end of sk1 or sk3 restores it. Wall contact in the air
 * sets dinh, and hits are handled by tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Tobiram : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
    public GameObject song;
    bool R;
    bool L;
    /// <summary>
    /// False while Skill1 runs. It blocks Update's horizontal movement and Jumpp, and is set back
    /// to true when sk1 or sk3 ends.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    // Attack
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil2;
    public GameObject skil3;
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    /// <summary>
    /// Time since each skill was last used. TobiramControll compares these with max1 to max3 to
    /// show the skill buttons.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt ;
    public bool hurt1, hurt2 ;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// Set by wall contact while in the air. While true, Update stops applying R or L velocity.
    /// </summary>
    public bool dinh;
	void Start () {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
       activee = true;
	}

	// Update is called once per frame
	void Update () {

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

       
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f,las);

        // When blocked, velocity is not reset, so knockback keeps going. If R and L are both set,
        // the L assignment runs second and wins.
        if (activee && !hurt && !die &&!dinh){
            
            if( R){
                 
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            if( L ){
                
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
        
        
        
        if(ground){
            doubleJump = false;
        }
        // att stays on until attTimer passes MaxAttTimer. Attackk does not reset attTimer, so
        // pressing it again mid-attack does not make the attack last longer.
        if(att){
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer){
                attTimer = 0;
                att = false;
            }
        }

        // After about a second, sk1 ends and activee is restored.
        if(sk1){
        demSkil1 += Time.deltaTime;
            if(demSkil1>1){
              demSkil1=0;
              sk1 = false;
                activee = true;
            }
        }else{
          demSkil1=0;
        }
        // sk3 lasts just over 5 seconds, and its end also restores activee. The hurt timers below
        // leave sk3 running.
        if(sk3){
        demSkil3 += Time.deltaTime;
            if(demSkil3>5){
              demSkil3=0;
              activee = true;
              sk3 = false;
            }
        }else{
          demSkil3=0;
        }
        // Same drain as the hurt states elsewhere: Mau falls by 1 per second for hurt1 and 2 per
        // second for hurt2. hurt and die stay true only while the other state is still running.
        if(hurt1){
        Mau -= Time.deltaTime;
        HealthPla.TruMau();
        ht1 += Time.deltaTime;
            if(ht1 > hu1){
                die = die && hurt2;
                ht1=0;
                hurt=hurt2;
                hurt1=false;
            }
        }
        if(hurt2){
        Mau -= Time.deltaTime*2f;
        HealthPla.TruNhiuMau();
        ht2 += Time.deltaTime;
            if(ht2 > hu2){
                die = die && hurt1;
                ht2=0;
                hurt=hurt1;
                hurt2=false;
            }
        }
	}
    void Animm(){
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Faces right and keeps R set until Move0. It does not clear L.
    /// </summary>
    public void MoveR(){
        transform.localScale = new Vector3(2.4f, 2.4f, 1);
        R = true;
    }
    public void MoveL(){
        transform.localScale = new Vector3(-2.4f, 2.4f, 1);
        L = true;
    }
    /// <summary>
    /// Clears both move flags and stops horizontal motion right away.
    /// </summary>
    public void Move0(){
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Gives one jump from the ground and one more in the air. The air jump is allowed again once
    /// Update sees ground.
    /// </summary>
    public void Jumpp(){
        if(ground && activee) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(!ground && !doubleJump && activee) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Not gated by activee, so it also works during Skill1.
    /// </summary>
    public void Attackk(){
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed/4f, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2(-speed/4f, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Restarts t1. No check against max1 is made in this class.
    /// </summary>
    public void Skill1(){
        if( ground && !sk3 ){
        t1 =0;
        activee = false;
        sk1 = true;
        }
    }
    public void Skill2(){
        if( ground && !hurt ){
        t2 = 0;
            Instantiate(skil2,cek.transform.position,Quaternion.identity);
        }
    }

    public void Skill3(){
        if( ground && !hurt){
            t3 =0;
        sk3 = true;
        StartCoroutine(Skill3Effect());
        }
    }
    /// <summary>
    /// Nine skil3 spawns at ban, at 0.3 s and then every 0.5 s. hurt is checked only before the
    /// first one.
    /// </summary>
    IEnumerator  Skill3Effect() {
        if(!hurt){
             yield return new WaitForSeconds(0.3f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
             yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
         yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,ban.transform.position,Quaternion.identity);
        }
        
    }
    /// <summary>
    /// Same hit rules by tag: "danh1" gives hurt1 with sound, "cau1" gives hurt2, "box1" gives
    /// hurt2 and die, "bay1" gives hurt1, die and a launch. A 1-in-8 roll decides between a launch
    /// and a flat push. All are skipped during sk3.
    /// </summary>
    void OnTriggerEnter2D (Collider2D col) {
        if(col.tag == "danh1" & !sk3){
                if(!sk3){
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
                }
            int roll = Random.Range( 1, 9 );
                if(roll==1){
                if(!sk3){
                die= true;
                }
                if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(10 , jumpHigh);
                    } else {
                mybody.velocity = new Vector2(-10 , jumpHigh);
                    }
                }else{
                    if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(5, 0);
                    } else {
                mybody.velocity = new Vector2(-5 , 0);
                    }
                }
        }
        if(col.tag == "cau1" & !sk3){

                if(!sk3){
                    hurt = true;
                    hurt2 = true;
                }
            int roll = Random.Range( 1, 9 );
                if(roll==1){
                if(!sk3){
                    die = true;
                }
                if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(10, jumpHigh);
                    } else {
                mybody.velocity = new Vector2(-10 , jumpHigh);
                    }
                }else{
                    if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(5, 0);
                    } else {
                mybody.velocity = new Vector2(-5 , 0);
                    }
                }
        }
        if(col.tag == "box1"& !sk3){
                    hurt = true;
                    hurt2 = true;
            die = true;
        }

        if(col.tag == "bay1"& !sk3){
                hurt = true;
                hurt1 = true;
            die = true;
                    if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(10, jumpHigh);
                    } else {
                mybody.velocity = new Vector2(-10 , jumpHigh);
                    }
        }


    }
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1" & !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid contact with "cau1" adds hurt2 and the random launch or push, without sound.
    /// </summary>
    void OnCollisionEnter2D (Collision2D col){
               if(col.gameObject.tag == "cau1"& !sk3){
                    hurt = true;
                    hurt2 = true;
            int roll = Random.Range( 1, 9 );
                if(roll==1){
                die= true;
                if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(10 , jumpHigh);
                    } else {
                mybody.velocity = new Vector2(-10 , jumpHigh);
                    }
                }else{
                    if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(5, 0);
                    } else {
                mybody.velocity = new Vector2(-5 , 0);
                    }
                }
               }
                   }
    /// <summary>
    /// Only wall contacts set or clear dinh: set in the air, cleared on the ground.
    /// </summary>
    void OnCollisionStay2D (Collision2D col){
               if(col.gameObject.tag == "wall"&& !ground){
                dinh = true;
               }else if (col.gameObject.tag == "wall"){
                
                dinh = false;
               }
                   }
               
    /// <summary>
    /// Leaving the wall clears dinh, so R and L movement works again.
    /// </summary>
    void OnCollisionExit2D(Collision2D col){
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
