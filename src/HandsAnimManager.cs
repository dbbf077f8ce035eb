using UnityEngine;

public class HandsAnimManager : MonoBehaviour {
	public Animator TheAnimator;
	private System.Object currentBaseState;
	
	// Use this for initialization
	public HandsAnimManager(){
	
	}
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Building"){
			// Only sets the flag; nothing here clears it, so the state stays on after the first
			// building hit.
			TheAnimator.SetBool ("isAnimating",true);
		}
	}

public virtual void Main () {
}
}
