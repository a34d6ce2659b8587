/*
 * Drives a 2D player character. The public input methods set movement flags, velocities and skill
 * states, and Update turns those flags into per-frame movement, timers and skill endings. Trigger
 * and collision callbacks read the other object's tag to set the hurt, die and knockback state.
 * Update then counts that state down while draining health, both in Mau and through HealthPla.
 * Animm copies the flags to the Animator every frame, and Skill1 and Skill3 zero gravityScale
 * until a coroutine or Update sets it back to 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KoNaN : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Held move flags: MoveR and MoveL set them, and only Move0 clears them, both together.
    /// </summary>
    bool R ,L;
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    /// <summary>
    /// Set by the air jump in Jumpp and cleared whenever Update finds the body grounded, which
    /// allows one air jump per stretch off the ground.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public GameObject skil1;
    public Transform cek1 ,cek11;
    public Transform cek2,cek3;
    public GameObject skil2,skil3;
    public bool sk1, sk3;
    public float demSkil1;
    public float demSkil3;
   /// <summary>
   /// Seconds since each skill last fired. Update increases them, Skill1, Skill2 and Skill3 reset
   /// them, and nothing else here reads them.
   /// </summary>
   public float t1, t2 ,t3 , max1 , max2 , max3;
    /// <summary>
    /// hurt blocks steering. hurt1 and hurt2 are separate damage-over-time states, each with its
    /// own timer (ht1, ht2) and length (hu1, hu2).
    /// </summary>
    public bool hurt ,hurt1,hurt2;
    public float hu1 , hu2;
    float ht1 ,ht2;
    /// <summary>
    /// die is the knockdown flag that also blocks steering. chet is set once HealthPla.Mau reaches
    /// zero and is never cleared here.
    /// </summary>
    public bool die, chet;

    public float Mau, mauMax;
    public bool dinh;
    void Start()
    {
        Mau=mauMax;
        t1=0;
       t2=0;
        t3=0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee=true;
    }

    void Update()
    {
        t1 += Time.deltaTime;
        t2 +=Time.deltaTime;
        t3 +=Time.deltaTime;
        Animm();


        if(HealthPla.Mau<=0)
        {
            chet=true;
        }

        // Grounded means some collider on the layers in las lies within radius 0.1 of cek.
        ground = Physics2D.OverlapCircle(cek.transform.position,0.1f ,las);
        // L is checked after R, so if both flags are set the body moves left. The x velocity is
        // forced every frame while a flag is held, and y is kept.
        if (activee&&!hurt && !die && !dinh)
        {
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y); }
            if (L)
            { 
                mybody.velocity = new Vector2(-speed, mybody.velocity.y); 
            }
        }
        if(ground)
        {
            doubleJump=false;
        }

        if(att)
        {
            attTimer+=Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer=0;
                att=false;
            }
        }
        // While sk1 is active, y is clamped to at most 0, so the zero-gravity rise stops there.
        // sk1 ends after 3 seconds, but gravity is restored by Skill1Effect, not here.
        if(sk1)
        {   if(transform.position.y>0)
            transform.position=new Vector3(transform.position.x, 0 , transform.position.z);
            demSkil1+=Time.deltaTime;
            if(demSkil1>3)
            {
                demSkil1=0;
                sk1=false;
            }
        }
        else 
        {
            demSkil1=0;
        }

        // Same clamp as sk1, but sk3 ends after 2 seconds and restores gravityScale to 3 itself.
        if(sk3)
        {   if(transform.position.y>0)
            transform.position=new Vector3(transform.position.x, 0 , transform.position.z);
            demSkil3+=Time.deltaTime;
            if(demSkil3>2)
            {  mybody.gravityScale=3;
                demSkil3=0;
                sk3=false;
            }
        }
        else 
        {
            demSkil3=0;
        }

        // Drains Mau at 1 per second and calls HealthPla.TruMau every frame, so hu1 = 0.5 costs
        // about 0.5 Mau. A new hit while hurt1 is set does not restart ht1.
        if(hurt1)
        {
            Mau-=Time.deltaTime;
            HealthPla.TruMau();
            ht1+=Time.deltaTime;
            // Ending the last hurt state also clears die, so the launch pose from a one-in-eight
            // hit lasts only as long as the hurt.
            if(ht1>hu1)
            {
                die = die && hurt2;
                ht1=0;
                // hurt stays set only if the other hurt state is still running.
                hurt=hurt2;
                hurt1=false;
            }
        }
        if(hurt2)
        {
            // Drains twice as fast as hurt1: hu2 = 0.5 costs about 1 Mau.
            Mau-=2*Time.deltaTime;
              HealthPla.TruNhiuMau();
           ht2+=Time.deltaTime;
            if(ht2>hu2)
            {
                die = die && hurt1;
                ht2=0;
                hurt=hurt1;
                hurt2=false;
            }
        }

    }

    /// <summary>
    /// The parameter names must match the Animator's. speed is sent as an absolute value because
    /// facing comes from the sign of localScale.x.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground",ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }

    public void MoveR()
    {
       // The sign of localScale.x is the facing, and Attackk reads it to choose its lunge
       // direction.
       transform.localScale=new Vector3(2.6f, 2.6f,1);
       R=true;
    }

     public void MoveL()
    {
       transform.localScale=new Vector3(-2.6f,2.6f, 1);
      
       L=true;
    }

    public void Move0()
    {
        R=false;
        L=false;
        // Stops horizontal motion at once instead of leaving it to drag.
        mybody.velocity=new Vector2(0,mybody.velocity.y);
    }
    public void Jumpp()
    {
        // ground is the value from the last Update and is not changed here, so at most one branch
        // runs per call.
        if(ground&& activee)
        mybody.velocity=new Vector2(mybody.velocity.x, jumpHigh);
        if(!ground&& !doubleJump&& activee)
        {
       mybody.velocity=new Vector2(mybody.velocity.x, jumpHigh);
        doubleJump=true;
        }
    }
    public void Attackk()
    {
        
        // Update clears att after MaxAttTimer seconds. The lunge is speed/4 in the facing
        // direction.
        att=true;
        if(transform.localScale.x>0)
        mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
    }

    public void Skill1()
    {
        // Since ground is true here, Jumpp does a ground jump if activee is set. Zero gravity plus
        // Update's clamp then holds the body at y = 0.
        if(ground&& !hurt)
        {
            t1=0;
        Jumpp();
        sk1=true;
        mybody.gravityScale=0;
        StartCoroutine(Skill1Effect());
        }

    }

    IEnumerator Skill1Effect()
    {
        // Timing: wait 0.5 s, then fire 20 volleys 0.1 s apart, two projectiles each from cek1 and
        // cek11. That is 40 in total, ending about 2.4 s after the cast, before sk1's 3 s timeout.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < 20; i++)
        {
            if (i > 0)
                yield return new WaitForSeconds(0.1f);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity) ;
            Instantiate(skil1, cek11.transform.position, Quaternion.identity) ;
        }

                      mybody.gravityScale=3;
    }


    public void Skill2()
    {
        if(ground&& !hurt)
        {
            t2=0;
            // The projectile spawns 0.3 s after the trigger is set.
            myanim.SetTrigger("skil2");
        StartCoroutine(Skill2Effect());
        }
         

    }

    IEnumerator Skill2Effect()
    {
       
       yield return new WaitForSeconds(0.3f);
         Instantiate(skil2, cek2.transform.position, Quaternion.identity);
    }

    public void Skill3()
    {
        // Unlike Skill1 and Skill2, this skill needs no ground contact.
        if(!hurt)
        {
            t3=0;
            mybody.velocity=new Vector2(0,jumpHigh*1.5f);
        sk3=true;
        mybody.gravityScale=0;
        StartCoroutine(Skill3Effect());

        }

    }
    IEnumerator Skill3Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
          
      
    }

   
   private void OnTriggerEnter2D(Collider2D col) {

    
       if(col.tag=="danh1")
       {
         // Only danh1 hits play the sound.
         GetComponent<AudioSource>().Play();
           hurt=true;
           hurt1=true;
           // The integer Range excludes 9, so roll is 1 to 8 and roll == 1 is a one-in-eight
           // launch away from col. Any other roll gives a flat push of speed/2.
           int roll = Random.Range(  1, 9);
           if(roll==1)
           {
               die = true;
                 if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(speed , jumpHigh);
        else
            mybody.velocity = new Vector2(-speed, jumpHigh);
           } else
        {
           
             if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(speed/2 , 0);
        else
            mybody.velocity = new Vector2(-speed/2, 0);
        }
       }

        if(col.tag=="cau1")
       {
           hurt=true;
           hurt2=true;
           int roll = Random.Range(  1, 9);
           if(roll==1)
           {
               die = true;
                 if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(speed , jumpHigh);
        else
            mybody.velocity = new Vector2(-speed, jumpHigh);
           } else
        {
           
             if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(speed/2 , 0);
        else
            mybody.velocity = new Vector2(-speed/2, 0);
        }
       }


       // box1 always knocks down and leaves velocity unchanged.
       if(col.tag=="box1")
       {
             hurt=true;
           hurt2=true;
               die = true;
                
           }

       if(col.tag=="bay1")
       {
             hurt=true;
           hurt1=true;
               die = true;
                 // bay1 always knocks down, with a fixed horizontal launch of 10 instead of speed.
                 if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(10 , jumpHigh);
        else
            mybody.velocity = new Vector2(-10, jumpHigh);
           
       }


   }

   private void OnTriggerStay2D(Collider2D col) {
     // Reapplied on every physics step of the overlap, so hurt2 restarts as soon as Update expires
     // it, and the drain continues while the overlap lasts.
     if(col.tag=="box1")
       {
             hurt=true;
           hurt2=true;
               die = true;
                
           }
   
   }

   private void OnCollisionEnter2D(Collision2D col)
   {
       // cau1 is handled for both trigger and solid contact. Collision2D.transform is the other
       // body's transform, so the push is away from it.
       if(col.gameObject.tag=="cau1")
       {
           hurt=true;
           hurt2=true;
           int roll = Random.Range(  1, 9);
           if(roll==1)
           {
               die = true;
                 if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(speed , jumpHigh);
        else
            mybody.velocity = new Vector2(-speed, jumpHigh);
           } else
        {
           
             if (transform.position.x > col.transform.position.x)
            mybody.velocity = new Vector2(speed/2 , 0);
        else
            mybody.velocity = new Vector2(-speed/2, 0);
        }
       }
     
   }

   private void OnCollisionStay2D(Collision2D col) {
     // Only wall contacts set or clear dinh: set in the air, cleared on the ground.
     if(col.gameObject.tag=="wall" && !ground)
       {
          dinh=true;
       } else if (col.gameObject.tag=="wall")
       {
           dinh=false;
       }

   }

     private void OnCollisionExit2D(Collision2D col) {
        // Leaving a wall clears dinh, so steering resumes even without touching the ground.
        if(col.gameObject.tag=="wall")
       {
          dinh=false;
       }
     
   }
}
