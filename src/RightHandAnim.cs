/*
 * Halves the playback speed of every clip on this object's Animation at start.
 */
using UnityEngine;

public class RightHandAnim : MonoBehaviour {
	public Animation anim;
	
	// Use this for initialization
	public virtual void Start () {
		anim = GetComponent<Animation> ();
		foreach (AnimationState state in   anim) {
			state.speed = 0.5f;
		}
	}

	public virtual void Main () {
	}
}
