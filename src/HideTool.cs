/*
 * Shows or hides a canvas each frame from the isHided flag. HideInOut hides it again and turns the
 * background off.
 */
using UnityEngine;

public class HideTool : MonoBehaviour {
	public Canvas image;
	public Canvas Background;
	public bool isHided = true;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
			if (!isHided){
				Background.enabled = true;
				image.enabled = true;
			}else{
			// Hiding leaves Background as it is; only HideInOut turns it off.
			image.enabled = false;
		}
	}
	public virtual void HideInOut(){
		Background.enabled = false;
		isHided = true;
	}

public virtual void Main () {
	// Main is never called by Unity itself, so image is only filled from this component if
	// something calls it.
	image = (Canvas)GetComponent(typeof(Canvas));}
}
