/*
 * Handles the win when the object tagged MainCamera enters this trigger. It shows the background
 * and win screen and stops the player's Walker. It also stops the timer and hides the time display
 * so TimerManagerScript cannot later report a loss.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour {
		
		public GameObject WinScreen;
		public GameObject LoseScreen;
		public GameObject TimeDisplay;
		public Canvas Background;

		public FinishTrigger(){
		
		}
		public virtual void Start () {
		}
	
	// Update is called once per frame
		public virtual void Update () {
			
		}
		
		public virtual void OnTriggerEnter (Collider Trigger){
			if (Trigger.gameObject.tag == "MainCamera"){
				Background.enabled = true;
				WinScreen.active = true;
				var script = (Walker)Trigger.GetComponent (typeof(Walker));
				// With isTrigger false, Walker.Update stops moving and sets its walk animation
				// off.
				script.isTrigger = false;
				var timeManager = (TimerManagerScript)TimeDisplay.GetComponent (typeof(TimerManagerScript));
				timeManager.timePlaying = false;
				TimeDisplay.active = false;
			}
		}

		public virtual void Main () {
		}
}
