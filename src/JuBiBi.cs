using UnityEngine;

public class JuBiBi : MonoBehaviour {
	/// <summary>
	/// Lifetime in seconds before the object is removed.
	/// </summary>
	public float chet;//set thơi gian bị ăn của skill
	public GameObject Chu;
	public string ten;
	// Use this for initialization
	void Start () {
		// Owner is found by name; if ten does not match, Chu is null and Start throws.
		Chu=GameObject.Find(ten);//tìm nhân vật
		if(Chu.transform.localScale.x>0){//set hướng bên phải

		}else{//hướng bên trái
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,1.0f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame schedules another Destroy for the same time, so removal still happens after
		// chet seconds.
		Destroy (gameObject,chet);//bị xóa
	}
}
