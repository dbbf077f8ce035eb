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
		// Faces the camera, then zeroing x and z leaves yaw only so the marker stays upright;
		// components are not renormalised.
		MyTransform.LookAt(MainCamera.transform, Vector3.up);
		int i = 0;
		MyTransform.rotation = new Quaternion(MyTransform.rotation.x,MyTransform.rotation.y,z:i,MyTransform.rotation.w);
		var j = 0;
		MyTransform.rotation = new Quaternion(x:j,MyTransform.rotation.y,MyTransform.rotation.z,MyTransform.rotation.w);
	}

public virtual void Main () {
}
}
