// The engine's part: lays out the scene that the scripts expect, runs the frames and passes the
// player's input on, one command a line.
using System;
using System.Globalization;
using UnityEngine;

new GameObject ("City").AddComponent<CubeGenerator> ();
var background = new GameObject ("Background").AddComponent<Canvas> ();
var startScreen = new GameObject ("StartScreen");
// Win and lose screens start inactive; after input ends, an active win screen is what reports a
// win.
var winScreen = new GameObject ("WinScreen") { active = false };
var loseScreen = new GameObject ("LoseScreen") { active = false };
var body = new GameObject ("Body");

// Every collision script sits on the head, since nothing here moves children with their parent.
var player = new GameObject ("CardboardMain") { tag = "MainCamera" };
// At y 6 with a height scale of 12, the head's box spans y 0 to 12, and z -60 starts it before the
// city, whose buildings the tests place between -50 and 49.
player.transform.position = new Vector3 (0, 6, -60);
player.transform.localScale = new Vector3 (1, 12, 1);
player.AddComponent<Camera> ();
player.AddComponent<Collider> ();
// Fourteen sources, as in the sound tests, which expect each tag to play sources by index between
// 0 and 13.
for (int i = 0; i < 14; i++) player.AddComponent<AudioSource> ();
var walker = player.AddComponent<Walker> ();
walker.Body = body;
player.AddComponent<AudioManager> ();
player.AddComponent<LegsCollisionManager> ().CardboardMain = player;
player.AddComponent<onCameraCollision> ().CardboardMain = player;
player.AddComponent<HandsAnimManager> ().TheAnimator = body.AddComponent<Animator> ();
var bodyFollow = body.AddComponent<FollowRotationBody> ();
bodyFollow.master = player.transform;
bodyFollow.delay = 0.5f;
for (int i = 0; i < 4; i++) {
	var arm = new GameObject ("Arm " + i) { tag = "Arm" };
	var follow = arm.AddComponent<FollowRotation> ();
	follow.master = player.transform;
	follow.delay = 0.5f;
	var wrist = arm.AddComponent<WristFollowRotation> ();
	wrist.master = player.transform;
	wrist.delay = 0.5f;
	arm.AddComponent<Animation> ().states.Add (new AnimationState ());
	arm.AddComponent<RightHandAnim> ();
}

var help = new GameObject ("Help");
help.AddComponent<Canvas> ();
var hideTool = help.AddComponent<HideTool> ();
hideTool.Background = background;
hideTool.isHided = false;

var timeDisplay = new GameObject ("TimeDisplay");
var text = timeDisplay.AddComponent<TextMesh> ();
var timer = timeDisplay.AddComponent<TimerManagerScript> ();
timer.time = 90;
timer.LoseScreen = loseScreen;
timer.StartScreen = startScreen;
timer.CardboardMain = player;
timer.Background = background;

// The finish line lies past the far side of the city, its marker across it.
var finishLine = new GameObject ("FinishLine");
finishLine.transform.position = new Vector3 (0, 6, 60);
// A trigger 120 wide spans x from -60 to 60, so the head crosses it wherever it leaves the city.
finishLine.transform.localScale = new Vector3 (120, 12, 1);
finishLine.AddComponent<Collider> ().isTrigger = true;
var finish = finishLine.AddComponent<FinishTrigger> ();
finish.WinScreen = winScreen;
finish.LoseScreen = loseScreen;
finish.TimeDisplay = timeDisplay;
finish.Background = background;
var marker = new GameObject ("FinishMarker") { tag = "Finish" };
marker.transform.position = new Vector3 (0, 3, 60);
marker.AddComponent<Collider> ();
marker.AddComponent<FinishManager> ().MainCamera = player;

// One frame runs Start on every script before the first command is read.
Engine.Frame ();
string line;
while ((line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	float number = 0;
	// A command counts as numbered only with exactly two words and an invariant-culture float
	// second; "look abc" or "wait 1 2" fall through to the help line.
	var numbered = words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	if (line.Trim () == "trigger") {
		walker.SwitchStatus ();
		timer.switchWalk ();
	} else if (line.Trim () == "close") {
		hideTool.HideInOut ();
	} else if (numbered && words[0] == "look") {
		// Half the angle in radians, for a yaw about y: look 90 gives half π/4 and the quaternion
		// (0, 0.7071, 0, 0.7071), which turns forward to +x.
		var half = number * Math.PI / 360;
		player.transform.rotation = new Quaternion (0, (float)Math.Sin (half), 0, (float)Math.Cos (half));
	} else if (numbered && words[0] == "wait") {
		// Sixty frames a second: wait 2 runs 120 frames and prints at 60 and 120, while wait 0.5
		// runs 30 frames and prints nothing.
		for (int frame = 1; frame <= number * 60; frame++) {
			Engine.Frame ();
			if (frame % 60 == 0) {
				var position = player.transform.position;
				Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0}  x {1:0.0} z {2:0.0}", text.text, position.x, position.z));
			}
		}
	} else {
		Console.WriteLine ("commands: trigger | close | look DEG | wait SEC");
	}
}
// When input ends, a win outranks the GAME OVER text; otherwise the remaining time shown is
// printed.
Console.WriteLine (winScreen.active ? "won" : text.text == "GAME OVER" ? "GAME OVER" : "still playing " + text.text);
