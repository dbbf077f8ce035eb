/*
 * Eases this object's local rotation toward master's local rotation each frame.
 */
using UnityEngine;

public class WristFollowRotation : MonoBehaviour {
	public Transform master;
	public float delay;
	private Quaternion startRot;
	private Quaternion masterRot;
	
	public virtual void Start () {
	}
	
	public virtual void LateUpdate () {
		startRot = transform.localRotation;
		// Local rotations are blended here, so parent rotations do not take part.
		masterRot = master.localRotation;
		var t = Time.deltaTime/delay;
		transform.localRotation = Quaternion.Lerp (transform.localRotation, masterRot, t);
	}

public virtual void Main () {
}
}
