/*
 * Turns this object each frame to face the main camera while keeping it upright.
 */
using UnityEngine;

public class FinishManager : MonoBehaviour {

	private Transform MyTransform;
	public GameObject MainCamera;

	public FinishManager(){
	}
	public virtual void Start () {
		MyTransform = this.transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		MyTransform.LookAt(MainCamera.transform, Vector3.up);
		// Zeroing the z and then the x component of the rotation removes tilt and roll, so only
		// the turn around the vertical axis stays.
		MyTransform.rotation = new Quaternion(MyTransform.rotation.x,MyTransform.rotation.y,z:0,MyTransform.rotation.w);
		MyTransform.rotation = new Quaternion(x:0,MyTransform.rotation.y,MyTransform.rotation.z,MyTransform.rotation.w);
	}

public virtual void Main () {
}
}
