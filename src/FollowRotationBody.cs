/*
 * Eases this body toward master's world rotation each frame but keeps only its turn around the
 * vertical axis.
 */
using UnityEngine;

public class FollowRotationBody : MonoBehaviour {
	public Transform master;
	public float delay;
	private Quaternion startRot;
	private Quaternion masterRot;

	public FollowRotationBody(){
	}
	public virtual void Start () {
	}
	
	public virtual void LateUpdate () {
		startRot = transform.rotation;
		masterRot = master.rotation;
		var t = Time.deltaTime/delay;
		transform.rotation = Quaternion.Lerp (transform.rotation, masterRot, t);				
		// Zeroing x and z after the blend strips pitch and roll, so the body yaws with master but
		// never tilts.
		transform.rotation = new Quaternion (x:0,transform.rotation.y,z:0,transform.rotation.w);				
	}

	public virtual void Main () {
	}
}
