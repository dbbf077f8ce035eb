/*
 * Eases this object's world rotation toward master's each frame, after starting it with a fixed
 * downward tilt.
 */
using UnityEngine;

public class FollowRotation : MonoBehaviour {
	public Transform master;
	public float delay;
	private Quaternion startRot;
	private Quaternion masterRot;

	public FollowRotation(){
	}
	public virtual void Start () {
		// Only the x component of the quaternion is overwritten, which tilts the starting view.
		transform.rotation = new Quaternion(x:-0.3f,transform.rotation.y,transform.rotation.z,transform.rotation.w);
	}
		
	public virtual void LateUpdate () {
		startRot = transform.rotation;
		masterRot = master.rotation;
		// Lerp clamps t to 0..1. With delay 0.1 at 60 fps, t is about 0.17 per frame. A delay at
		// or below one frame's time snaps straight to master.
		var t = Time.deltaTime/delay;
		transform.rotation = Quaternion.Lerp (transform.rotation, masterRot, t);
	}

	public virtual void Main () {
	}
}
