using UnityEngine;

public class test : MonoBehaviour {

	public GameObject ball;
	private Rigidbody ballrb;

	// Use this for initialization
	void Start () {
		// ball must carry a Rigidbody, or Update fails every frame.
		ballrb = ball.GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {

		Debug.Log("speed: "+ballrb.velocity);

	}
}
