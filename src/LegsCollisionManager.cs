/*
 * Plays sounds when this object stops touching tagged objects. It uses the AudioSource components
 * on CardboardMain, which Start gathers, and CardboardMain must be assigned first.
 */
using UnityEngine;

public class LegsCollisionManager : MonoBehaviour {
	public AudioSource[] aSources;
	public GameObject CardboardMain;
	
	// Use this for initialization
	public virtual void Start () {
		aSources = CardboardMain.GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	/// <summary>
	/// Fires on separation, not on first contact, so sounds play as contact ends.
	/// </summary>
	public virtual void OnCollisionExit(Collision collision){
		if (collision.gameObject.tag == "Building"){
			AudioPlay ();
		}else if (collision.gameObject.tag == "CarSound"){
			CarAudioPlay ();
		}else if (collision.gameObject.tag == "HouseSound"){
			SmallHouseAudioPlay();
		}	
	}
	
	public virtual void AudioPlay () {
		// Picks index 0 to 4.
		var rand = Random.Range (0, 5);
		if (!aSources [rand].isPlaying) {
			aSources [rand].Play ();
		}
	}
	public virtual void CarAudioPlay () {
		// Car contacts always use source 6.
		if (!aSources [6].isPlaying) {
			aSources [6].Play ();
		}
	}
	public virtual void SmallHouseAudioPlay (){
		// Picks index 7, 8 or 9, so CardboardMain needs at least 10 sources.
		var rand = Random.Range (7, 10);
		if (!aSources [rand].isPlaying) {
			aSources [rand].Play ();
		}
	}
	
public virtual void Main () {
}}
