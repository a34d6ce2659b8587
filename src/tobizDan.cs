using UnityEngine;
using System.Collections;

public class tobizDan : MonoBehaviour {
	public GameObject Chu;
	public string ten;
	/// <summary>
	/// speed is horizontal launch speed, jump is vertical launch speed, de is the delay before
	/// launch.
	/// </summary>
	public float speed,jump,de;//dans speed,jum lực nổ,de thời gian delay (luc nay la dan giong nhan vat)ci
	public GameObject expo;
	/// <summary>
	/// n picks the side: 1 explodes on anything but the player, 2 on anything but an enemy.
	/// </summary>
	public int n;//bắn ke thu va tro choi
	public float Goc,Goc0;
	// Use this for initialization
	void Start () {
		Chu=GameObject.Find(ten);//tim nhan vat
		// Facing is taken once at spawn; the scale flip and rotation Goc mirror a left-facing
		// owner.
		if(Chu.transform.localScale.x<0){//nhan vat sang trai
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,1.0f);//set huong
			transform.Rotate(new Vector3(0,0,Goc));
		}else{//nhan vat saqng phai
			transform.Rotate(new Vector3(0,0,Goc0));
		}
		StartCoroutine (Phong ());
	}
	
	// Update is called once per frame
	void Update () {
		// Lifetime is fixed at 3 seconds even if the shot never hits anything.
		Destroy (gameObject,3);
	}
	IEnumerator Phong(){
		yield return new WaitForSeconds (de);//set thoi gian delay
		// Direction is read again after the delay, so an owner that turned during de sends the
		// shot the other way from its flipped sprite.
		if(Chu.transform.localScale.x>0){
			GetComponent<Rigidbody2D> ().velocity=new Vector2(speed,jump);//set la bay
		}else{
			GetComponent<Rigidbody2D> ().velocity=new Vector2(-speed,jump);
		}
	}
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag != "pla" && n ==1) {
			Instantiate (expo, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
		if (col.gameObject.tag != "ene" && n ==2) {
			Instantiate (expo, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag != "pla" && n ==1) {
			// Trigger hits put the explosion at z = -0.13, unlike the other spawns.
			Instantiate (expo, new Vector3(transform.position.x,transform.position.y,-0.13f), Quaternion.identity);
			Destroy (gameObject);
		}
		if (col.gameObject.tag != "ene" && n ==2) {
			Instantiate (expo, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
