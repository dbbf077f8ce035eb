/*
 * Plays a sound when this object starts touching something tagged Building, CarSound or
 * HouseSound. Each tag draws a random index from its own range of the AudioSource components that
 * Start collects from this GameObject. A source that is already playing is left alone, not
 * restarted.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioSource[] aSources;
	public AudioManager(){
	}
	public virtual void Start () {
		aSources = this.gameObject.GetComponents<AudioSource> ();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Building"){
			AudioPlay ();
		}else if (collision.gameObject.tag == "CarSound"){
			CarAudioPlay ();
		}else if (collision.gameObject.tag == "HouseSound"){
			SmallHouseAudioPlay ();
		}
	}

	public virtual void AudioPlay () {
		// The int overload excludes the upper bound, so this picks index 0 to 4.
		var rand = Random.Range (0, 5);
		if (!aSources [rand].isPlaying) {
			aSources [rand].Play ();
		}
	}
	public virtual void CarAudioPlay () {
		// Picks index 6, 7 or 8.
		var rand = Random.Range (6, 9);
		if (!aSources [rand].isPlaying) {
			aSources [rand].Play ();
		}
	}
	public virtual void SmallHouseAudioPlay (){
		// Picks index 9 to 13, so this object needs at least 14 AudioSource components or the
		// lookup throws.
		var rand = Random.Range (9, 14);
		if (!aSources [rand].isPlaying) {
			aSources [rand].Play ();
		}
	}
	
	public virtual void Main () {
}}
