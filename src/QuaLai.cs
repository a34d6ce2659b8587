using UnityEngine;

/// <summary>
/// Empty behaviour with no effect when attached.
/// </summary>
public class QuaLai : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
