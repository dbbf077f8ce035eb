/*
 * Counts down the remaining time while the player walks and writes it as mm:ss to this object's
 * TextMesh. When it runs low, it shows GAME OVER and stops the Walker on CardboardMain.
 */
using UnityEngine;

public class TimerManagerScript : MonoBehaviour {
	public float time;
	public GameObject LoseScreen;
	public GameObject StartScreen;
	public GameObject CardboardMain;
	public bool timePlaying;
	public Canvas Background;
	public bool isWalking;
	
	public TimerManagerScript(){
		// Counting is on by default; FinishTrigger turns it off on a win.
		timePlaying = true;
	}
	public virtual void Start () {
	isWalking = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (isWalking){
			// The clock only runs after switchWalk has set isWalking.
			time = time-Time.deltaTime;
		}
		var mins = (int)(time / 60);
		// For time 125.7, mins is 2 and secs is 5, shown as 02:05.
		var secs = (int)(time % 60);
		if (timePlaying == true){
			// The game ends once time reaches 1 second or less, so a displayed 00:01 is the last
			// shown value.
			if (time > 1){
				((TextMesh)GetComponent (typeof(TextMesh))).text = string.Format("{0:00}:{1:00}", mins, secs);
			}else{
				// GameOver is called again every frame after this while timePlaying stays true.
				GameOver ();
			}
		}
	}
	public virtual void GameOver (){
		StartScreen.active = false;
		Background.enabled = true;
		((TextMesh)GetComponent (typeof(TextMesh))).text = "GAME OVER";
		var script = (Walker)CardboardMain.GetComponent (typeof(Walker));
		script.isTrigger = false;
	}

	public virtual void switchWalk (){
		isWalking = true;
	}

	public virtual void Main () {
	}
}
