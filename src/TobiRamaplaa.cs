/*
 * Drives a computer-controlled fighter. Each frame Update advances timers, sets chet from the
 * shared HealthPla.Mau, and checks for ground with a small circle. It turns toward the object
 * tagged "ene", casts sight lines, and either attacks or lets Movve roll a random action. Skill
 * and hurt flags run on their own timers, and Animm copies all flags to the Animator. Tagged
 * triggers and collisions set hurt1/hurt2 and die and push the body away from the source, except
 * while sk3 is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TobiRamaplaa : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
    /// <summary>
    /// Start overwrites this with the first object tagged "ene", and Update reads its position
    /// every frame, so such an object must exist.
    /// </summary>
    public GameObject plaa;
    bool R;
    bool L;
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
    /// Counts up from 0 after Start. Movve is blocked until it passes 3, which delays the fighter's
    /// first moves by about three seconds.
    /// </summary>
    public float demm ;
    /// <summary>
    /// stat is the start of both linecasts. endd sets how far sight reaches and attt how far
    /// sightAtt reaches.
    /// </summary>
    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt ;
    public bool hurt1, hurt2 ;
    /// <summary>
    /// Durations in seconds for the hurt1 and hurt2 states, measured by ht1 and ht2.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
	void Start () {
        Mau = mauMax;
		demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag ("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		// demm stops growing once it reaches 3, so after that the demm check in the Movve gate
		// below stays passed.
		if(demm < 3){
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Animm runs before this frame's flag updates, so the Animator gets last frame's values.
        Animm();
        // chet is set only here, and nothing in this class clears it, so once health is out, Movve
        // and attacks stay off.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (!sk1 && !sk3 && !hurt && demm > 3 && !chet )
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f,las);
        // A new coroutine starts every frame, and each one sets the scale half a second later, so
        // facing follows plaa's side with a 0.5 s lag.
        if(transform.position.x >plaa.transform.position.x){
            StartCoroutine(TurnLeft());
        }else{
            StartCoroutine(TurnRight());
        }
        // Clearing doubleJump on the ground lets Jumpp give one more jump in the air.
        if(ground){
            doubleJump = false;
        }
        // While hurt the sight results keep their last values; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // att follows sightAtt frame by frame, so the attack pose lasts exactly as long as a
        // target is in attack range.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
            else{
            att = false;
            }
        // sk1 ends on the first frame its counter passes 1 second. The counter is held at 0 while
        // sk1 is off.
        if(sk1){
        demSkil1 += Time.deltaTime;
            if(demSkil1>1){
              demSkil1=0;
              sk1 = false;
            }
        }else{
          demSkil1=0;
        }
        // jumpHigh is forced to 0 during sk3 and back to 12 otherwise, so a jumpHigh set in the
        // Inspector is replaced on the first frame.
        if(sk3){
            jumpHigh = 0;
        demSkil3 += Time.deltaTime;
            if(demSkil3>5){
              demSkil3=0;
              sk3 = false;
            }
        }else{
            jumpHigh = 12;
          demSkil3=0;
        }
        // hurt1 drains Mau by 1 per second, calls HealthPla.TruMau every frame and cancels sk3.
        // When ht1 passes hu1, hurt and die stay true only if hurt2 is still running.
        if(hurt1){
        Mau -= Time.deltaTime;
        HealthPla.TruMau();
            sk3 = false;
        ht1 += Time.deltaTime;
            if(ht1 > hu1){
                die = die && hurt2;
                ht1=0;
                hurt=hurt2;
                hurt1=false;
            }
        }
        // hurt2 works like hurt1 but drains Mau twice as fast and calls HealthPla.TruNhiuMau
        // instead.
        if(hurt2){
        Mau -= Time.deltaTime*2f;
        HealthPla.TruNhiuMau();
            sk3 = false;
        ht2 += Time.deltaTime;
            if(ht2 > hu2){
                die = die && hurt1;
                ht2=0;
                hurt=hurt1;
                hurt2=false;
            }
        }
	}
    /// <summary>
    /// The sign of the x scale is what Movve and Attackk read as facing: negative means left.
    /// </summary>
    IEnumerator  TurnLeft() {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.4f, 2.4f, 1);
    }
    IEnumerator  TurnRight() {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.4f, 2.4f, 1);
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
    /// Runs only when no skill is active, the start delay has passed and chet is false. Example: a
    /// roll of 5 sets x velocity to +speed if the x scale is positive.
    /// </summary>
    void Movve(){
        // roll is 1 to 149, each value equally likely: 1-10 walk (10/149), 11-14 stop when grounded,
        // 80 jump, 20/30/40 try skills 1/2/3 if their cooldowns are ready.
        int roll = Random.Range(1, 150);
        // Being hurt or attacking blocks every rolled action for this frame.
        if( !hurt && !att ){
        if( roll >= 1 && roll <= 10){

        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
        }
        if(roll > 10 && roll < 15 && ground){
        mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
        if( roll == 80 ){
        Jumpp();
        }
        // Each skill roll also needs its timer t1, t2 or t3 to have reached max1, max2 or max3.
        // The Skill methods check ground themselves.
        if(roll == 20 && t1>= max1){
        mybody.velocity = new Vector2(0, mybody.velocity.y);
        Skill1();    
        }
        if(roll == 30 && t2 >= max2)
        {
        Skill2();
        }
         if(roll == 40 && t3 >= max3)
        {
        mybody.velocity = new Vector2(0, mybody.velocity.y);
        Skill3();
        }
        }
    }
    /// <summary>
    /// On the ground with doubleJump false, both ifs pass in the same call, so a grounded jump also
    /// sets doubleJump. Update clears it again while ground holds.
    /// </summary>
    public void Jumpp(){
        if(ground) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(!doubleJump) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Moves forward at a quarter of speed while attacking. For example, speed 8 gives 2.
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
    /// Setting sk1 stops Movve until Update clears sk1 about a second later. It cannot start during
    /// sk3.
    /// </summary>
    public void Skill1(){
        if( ground && !sk3 ){
        t1 =0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Spawns skil2 at the ground-check point and restarts t2.
    /// </summary>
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
    /// hurt is checked only once, at the start. Nine skil3 copies appear at ban, the first after
    /// 0.3 s and then one every 0.5 s, the last at 4.3 s, inside sk3's 5 s window.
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
    /// Each tag test uses the non-short-circuit &amp;. Both sides are always evaluated, and the
    /// result is the same as with &amp;&amp;.
    /// </summary>
    void OnTriggerEnter2D (Collider2D col) {
        // A "danh1" hit plays the AudioSource and starts hurt1, the slower drain.
        if(col.tag == "danh1" & !sk3){
                if(!sk3){
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
                }
            // Random.Range with ints excludes the top value, so roll is 1 to 8 and the strong launch
            // happens one time in eight; otherwise there is a flat push of 5 away from the source.
            int roll = Random.Range( 1, 9 );
                // Moves the fighter to the side away from the hitter: +10 or -10 on x with
                // jumpHigh upward. The weak push is ±5 with no lift.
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
        // A "cau1" hit starts hurt2, the faster drain, with the same random launch or push.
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
        // "box1" sets hurt2 and die with no knockback. OnTriggerStay2D repeats this on every
        // physics step while the fighter overlaps it.
        if(col.tag == "box1"& !sk3){
                    hurt = true;
                    hurt2 = true;
            die = true;
        }

        // Unlike the other tags, "bay1" always sets die and always gives the strong launch.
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
    /// A solid, non-trigger contact with "cau1" is handled like the trigger case, but plays no
    /// sound.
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
}
