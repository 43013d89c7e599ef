/*
 * Keeps the camera on a radius-10 circle at the ball's horizontal bearing, facing the center, with
 * the light following at a fixed yaw offset. Nothing changes while container.is_gameover is set.
 * The camera sinks 2 units for each full turn of accumulated rotation.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {
	public GameObject ball;
	public Container container;

	float lastAngle;

	public float totalRotation;

	public Light mylight;
	public GameObject myCylinder;

	public float angle;

	public float cytemp;

	void Start () {
		lastAngle =0;
		cytemp=myCylinder.transform.rotation.y;
	}

	public void ManualUpdate () {

		float bax = ball.transform.position.x;
		float baz = ball.transform.position.z;



		float xpos = bax*10/Mathf.Sqrt(Mathf.Pow(bax,2)+Mathf.Pow(baz,2));
		float zpos = baz*10/Mathf.Sqrt(Mathf.Pow(bax,2)+Mathf.Pow(baz,2));



		if (!container.is_gameover) {


			angle = 180 + Mathf.Atan2 (xpos, zpos) * 180 / Mathf.PI;
			
			transform.rotation = Quaternion.Euler (new Vector3 (12, angle, transform.eulerAngles.z));
			mylight.transform.rotation = Quaternion.Euler (new Vector3 (50, angle + 330, mylight.transform.eulerAngles.z));


			float rotation;
			// Handles the wrap across 0/360: lastAngle 350 and angle 10 count as 20 degrees of
			// turn, not 340.
			if (angle - lastAngle > 180) {	
				rotation = Mathf.Abs (angle - 360) + lastAngle;
			} else if (lastAngle - angle > 180) {
				rotation = Mathf.Abs (lastAngle - 360) + angle;
			} else {
				rotation = Mathf.Abs (angle - lastAngle);
			}
			totalRotation += rotation;
			lastAngle = angle;

			float y = Mathf.Abs (totalRotation / 360) * -2;


			transform.position = new Vector3 (xpos, y + 4, zpos);



			
		}
	}
}
