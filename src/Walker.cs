/*
 * Moves the player forward along the camera's gaze while isTrigger is set, and ties the body
 * Animator's speed to distance moved. Hitting a Building or HouseSound vibrates the phone, starts
 * a short roll shake, nudges four Arm objects and stops forward motion. Leaving the contact
 * restores half speed. The Animator comes from Body in Start, so Body must be set before Update
 * runs.
 */
using UnityEngine;

public class Walker : MonoBehaviour {
	public bool isTrigger;
	public GameObject Body;
	private Animator TheAnimator;
	private bool isShaking;
	/// <summary>
	/// Starts at 10 with isShaking false, so no shake runs until the first collision.
	/// </summary>
	private int shakeDuration = 10;
	private int collisionCount;
	/// <summary>
	/// Grows every frame while walking, so speed depends on frame rate.
	/// </summary>
	private float walkSpeed = 1;
	private float randNrL = 0.01f;
	private float randNrR = 0.01f;
	private Vector3 oldPos;
	
	public virtual void Start () {
		TheAnimator = (Animator)Body.GetComponent (typeof(Animator));
		oldPos = transform.position;
	
	}
	
	public virtual void Update () {
		if (isTrigger){
			Walk();
		}else{
			TheAnimator.SetBool ("isWalking",false);
		}
		// After a hit, shakeDuration goes from 10 down to 2, giving nine frames of jitter.
		if (isShaking && shakeDuration > 1){
			randNrL = Random.Range(-0.2f, 0.2f);
			randNrR = Random.Range(-0.2f, 0.2f);	
			// Only z is replaced, so the roll is roughly randNrR/10 times two radians, at most about
			// 0.04.
			transform.localRotation = new Quaternion(transform.localRotation.x,transform.localRotation.y,z:randNrR/10,transform.localRotation.w);
			shakeDuration--;
		}else if (shakeDuration == 1) {
			transform.localRotation = new Quaternion(transform.localRotation.x,transform.localRotation.y,z:0,transform.localRotation.w);
			shakeDuration--;
		}
	}

	public virtual void SwitchStatus(){
		isTrigger = !isTrigger;
		if (isTrigger){
			TheAnimator.SetBool ("isWalking",true);
		}else{
			TheAnimator.SetBool ("isWalking",false);
		}
	}

	public virtual void Walk (){
		walkSpeed = walkSpeed+0.0008f;
			oldPos = transform.position;
			// Moves along the camera's full forward vector, and the next line then discards any
			// vertical part.
			transform.position = transform.position+Camera.main.transform.forward*Time.deltaTime*walkSpeed; 
			// Height is pinned to 6, so looking up or down slows movement across the ground.
			transform.position = new Vector3(transform.position.x,6,transform.position.z);
			// Distance per frame times 60 is 1 when walkSpeed is 1 at 60 fps with a level gaze, so
			// the walk animation plays at normal speed then.
			if (TheAnimator.speed != Vector3.Distance(oldPos,transform.position)*60){
				TheAnimator.speed = Vector3.Distance(oldPos, transform.position)*60;
			}
	}

	public virtual void OnCollisionEnter (Collision collision){
		if (collision.gameObject.tag == "Building" || collision.gameObject.tag == "HouseSound"){
		Handheld.Vibrate();
		shakeDuration = 10;
		isShaking = true;
			// At least four objects tagged Arm must exist or indexing throws.
			var arms = GameObject.FindGameObjectsWithTag("Arm");
			// The nudge uses the random value from the last shake frame, or 0.01 before any shake.
			var newY = arms[0].transform.localRotation.y+(randNrR/5);
			arms[0].transform.localRotation = new Quaternion(arms[0].transform.localRotation.x,y:newY,arms[0].transform.localRotation.z,arms[0].transform.localRotation.w);
			var newY2 = arms[1].transform.localRotation.y-(randNrR/5);
			arms[1].transform.localRotation = new Quaternion(arms[1].transform.localRotation.x,y:newY2,arms[1].transform.localRotation.z,arms[1].transform.localRotation.w);
			var newY3 = arms[2].transform.localRotation.y+(randNrL/5);
			arms[2].transform.localRotation = new Quaternion(arms[2].transform.localRotation.x,y:newY3,arms[2].transform.localRotation.z,arms[2].transform.localRotation.w);
			var newY4 = arms[3].transform.localRotation.y-(randNrL/5);
			arms[3].transform.localRotation = new Quaternion(arms[3].transform.localRotation.x,y:newY4,arms[3].transform.localRotation.z,arms[3].transform.localRotation.w);
			// Forward motion stops until OnCollisionExit sets speed again.
			walkSpeed = 0;
				}
	}
	
	public virtual void OnCollisionExit (Collision collision){
		if (collision.gameObject.tag == "Building" ||  collision.gameObject.tag == "HouseSound"){
			// Walking resumes at 0.5 and builds up again from there.
			walkSpeed = 0.5f;
		}
		collisionCount++;
	}

public virtual void Main () {
}
}
