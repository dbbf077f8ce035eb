/*
 * Shakes this camera object in roll for a few frames after it hits a Building, vibrates the phone
 * and tilts two Arm objects. It logs a message on touching Finish and counts every collision it
 * enters. The shake is driven from Update by shakeDuration, which OnCollisionEnter resets to 10.
 */
using UnityEngine;

public class onCameraCollision : MonoBehaviour {
	public bool isShaking;
	public int shakeDuration = 10;
	public int collisionCount;
	public GameObject CardboardMain;
	private float randNrZ = 0.01f;
	
	public virtual void Start () {	
	}
	
	public virtual void Update () {
		// Runs nine frames, from 10 down to 2; isShaking stays true afterwards, and the count
		// alone ends the shake.
		if(isShaking && shakeDuration > 1){
			randNrZ = Random.Range(-0.2f, 0.2f);		
			// Only z is replaced, with a value in -0.02 to 0.02.
			transform.localRotation = new Quaternion(transform.localRotation.x,transform.localRotation.y,z:randNrZ/10,transform.localRotation.w);
			shakeDuration--;
		}
		else if (shakeDuration == 1) {
			// Final frame: removes the roll and takes the count to 0 so the shake stops.
			transform.localRotation = new Quaternion(transform.localRotation.x,transform.localRotation.y,z:0,transform.localRotation.w);
			shakeDuration--;
		}	
	}
	
	public virtual void OnCollisionEnter (Collision collision){
		if (collision.gameObject.tag == "Building"){
			Handheld.Vibrate();
			shakeDuration = 10;
			isShaking = true;
			// At least two objects tagged Arm must exist or indexing throws.
			var arms = GameObject.FindGameObjectsWithTag("Arm");
			// Uses the last shake value, so the arm tilt is at most 0.1 in the x component, or
			// 0.005 before any shake.
			var newX = arms[0].transform.localRotation.x+(randNrZ/2);
			arms[0].transform.localRotation = new Quaternion(x:newX,arms[0].transform.localRotation.y,arms[0].transform.localRotation.z,arms[0].transform.localRotation.w);
			var newX2 = arms[1].transform.localRotation.x+(randNrZ/2);
			arms[1].transform.localRotation = new Quaternion(x:newX2,arms[1].transform.localRotation.y,arms[1].transform.localRotation.z,arms[1].transform.localRotation.w);
		}else if (collision.gameObject.tag == "Finish"){
			Debug.Log ("FINISH!!!!");
		}
		// Counted for every collision, whatever the tag.
		collisionCount++;
	}

public virtual void Main () {
}
}
