using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share the stand-in's static scene, so the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so this empties the scene and its contact pairs
	/// and zeroes time before each one.
	/// </summary>
	public JobTests () {
		Engine.Clear ();
	}

	static void Frames (int count) {
		for (int i = 0; i < count; i++) Engine.Frame ();
	}
	// The head at walking height with the body and four arms, as the start lays them out.
	static GameObject Player () {
		for (int i = 0; i < 4; i++) new GameObject ("Arm") { tag = "Arm" };
		var body = new GameObject ("Body");
		body.AddComponent<Animator> ();
		var player = new GameObject ("CardboardMain") { tag = "MainCamera" };
		player.transform.position = new Vector3 (0, 6, 0);
		player.AddComponent<Camera> ();
		player.AddComponent<Collider> ();
		player.AddComponent<Walker> ().Body = body;
		return player;
	}
	/// <summary>
	/// A unit box at the head's height and x: placed at z 1.2, it stays apart from a head at z 0
	/// until the head passes z 0.2.
	/// </summary>
	static GameObject Box (string tag, float z) {
		var box = new GameObject (tag) { tag = tag };
		box.transform.position = new Vector3 (0, 6, z);
		box.AddComponent<Collider> ();
		return box;
	}

	[Fact]
	public void CityIsBuiltAtStart () {
		new GameObject ().AddComponent<CubeGenerator> ();
		Engine.Frame ();
		var cubes = GameObject.FindGameObjectsWithTag ("Building");
		Assert.Equal (140, cubes.Length);
		foreach (var cube in cubes) {
			Assert.Equal ("Diffuse", cube.GetComponent<Renderer> ().material.shader.name);
			Assert.Equal (50, cube.GetComponent<Rigidbody> ().mass);
			var position = cube.transform.position;
			var scale = cube.transform.localScale;
			Assert.Equal (0, position.y - scale.y / 2, 4);
			Assert.InRange (scale.y, 2.5f, 7);
			Assert.InRange (scale.x, 1, 2);
			Assert.InRange (scale.z, 1, 2);
			Assert.InRange (position.x, -50, 49);
			Assert.InRange (position.z, -50, 49);
		}
	}

	[Fact]
	public void TriggerWalksAlongTheViewFasterEachFrameAndStops () {
		var player = Player ();
		var walker = player.GetComponent<Walker> ();
		var animator = walker.Body.GetComponent<Animator> ();
		// Starting low at y 2 and turned 90° about y, with (0, sin 45°, 0, cos 45°), the head
		// should face +x.
		player.transform.position = new Vector3 (0, 2, 0);
		player.transform.rotation = new Quaternion (0, 0.7071068f, 0, 0.7071068f);
		Engine.Frame ();
		walker.SwitchStatus ();
		Assert.True (animator.GetBool ("isWalking"));
		Frames (60);
		var first = player.transform.position;
		// A second of walking is expected to bring y back to 6 and move the head between 1 and 1.1
		// along x only.
		Assert.Equal (6, first.y);
		Assert.InRange (first.x, 1, 1.1f);
		Assert.Equal (0, first.z, 4);
		Engine.Frame ();
		var step = Vector3.Distance (first, player.transform.position);
		// One more frame covers more than 1/60, so the pace grows, and the animator speed should
		// equal that step per second.
		Assert.True (step > 1f / 60);
		Assert.Equal (step * 60, animator.speed, 3);
		walker.SwitchStatus ();
		Frames (2);
		Assert.False (animator.GetBool ("isWalking"));
		Assert.Equal (first.x + step, player.transform.position.x, 4);
	}

	[Fact]
	public void CountdownStartsWithTheWalkAndEndsAtGameOver () {
		var player = Player ();
		var startScreen = new GameObject ("StartScreen");
		var background = new GameObject ("Background").AddComponent<Canvas> ();
		background.enabled = false;
		var display = new GameObject ("TimeDisplay");
		var text = display.AddComponent<TextMesh> ();
		var timer = display.AddComponent<TimerManagerScript> ();
		timer.time = 3;
		timer.StartScreen = startScreen;
		timer.Background = background;
		timer.CardboardMain = player;
		Frames (120);
		Assert.Equal ("00:03", text.text);
		timer.switchWalk ();
		player.GetComponent<Walker> ().SwitchStatus ();
		Frames (60);
		Assert.Equal ("00:02", text.text);
		Frames (61);
		// After 121 frames of walking, just over two seconds, the display reads GAME OVER and the
		// walk has stopped.
		Assert.Equal ("GAME OVER", text.text);
		Assert.False (startScreen.active);
		Assert.True (background.enabled);
		Assert.False (player.GetComponent<Walker> ().isTrigger);
	}

	[Fact]
	public void OnlyTheCameraReachingTheFinishWins () {
		var player = Player ();
		var winScreen = new GameObject ("WinScreen") { active = false };
		var background = new GameObject ("Background").AddComponent<Canvas> ();
		background.enabled = false;
		var display = new GameObject ("TimeDisplay");
		display.AddComponent<TextMesh> ();
		var timer = display.AddComponent<TimerManagerScript> ();
		timer.time = 90;
		var line = Box ("Untagged", 1.2f);
		line.GetComponent<Collider> ().isTrigger = true;
		var finish = line.AddComponent<FinishTrigger> ();
		finish.WinScreen = winScreen;
		finish.TimeDisplay = display;
		finish.Background = background;
		// This plain box overlaps the trigger from the first frame, so the no-win check after that
		// frame shows that its contact does not count.
		Box ("Untagged", 1.2f);
		Engine.Frame ();
		Assert.False (winScreen.active);
		player.GetComponent<Walker> ().SwitchStatus ();
		Frames (30);
		Assert.True (winScreen.active);
		Assert.True (background.enabled);
		Assert.False (player.GetComponent<Walker> ().isTrigger);
		Assert.False (timer.timePlaying);
		Assert.False (display.active);
	}

	[Fact]
	public void FinishMarkerTurnsTowardsTheCameraByYawOnly () {
		var camera = Player ();
		camera.transform.position = new Vector3 (10, 6, 0);
		var marker = Box ("Finish", 0);
		// The camera sits 3 above the marker, yet x and z of the rotation must stay exactly 0: the
		// marker yaws towards it without pitching.
		marker.transform.position = new Vector3 (0, 3, 0);
		marker.AddComponent<FinishManager> ().MainCamera = camera;
		Engine.Frame ();
		Assert.Equal (0, marker.transform.rotation.x);
		Assert.Equal (0, marker.transform.rotation.z);
		Assert.InRange (marker.transform.forward.x, 0.9f, 1);
		camera.transform.position = new Vector3 (0, 6, -10);
		Engine.Frame ();
		Assert.InRange (marker.transform.forward.z, -1, -0.9f);
	}

	[Fact]
	public void BumpVibratesShakesNudgesTheArmsAndStops () {
		var log = new StringWriter ();
		System.Console.SetOut (log);
		var player = Player ();
		player.AddComponent<onCameraCollision> ().CardboardMain = player;
		// Checks the vibrate count so far, then expects a roll about z for nine frames and exactly
		// none on the tenth.
		void ShakesThenRollsBack (int vibrations) {
			Assert.Equal (vibrations, log.ToString ().Split ("vibrate").Length - 1);
			for (int i = 0; i < 9; i++) {
				Engine.Frame ();
				Assert.NotEqual (0, player.transform.rotation.z);
			}
			Engine.Frame ();
			Assert.Equal (0, player.transform.rotation.z);
		}
		var building = Box ("Building", 1.5f);
		Engine.Frame ();
		player.GetComponent<Walker> ().SwitchStatus ();
		// Walking from z 0 reaches the building at z 1.5 once the head passes z 0.5; up to 60
		// frames are allowed for the first vibrate.
		for (int i = 0; i < 60 && !log.ToString ().Contains ("vibrate"); i++) Engine.Frame ();
		Assert.All (GameObject.FindGameObjectsWithTag ("Arm"), arm => Assert.NotEqual (0, arm.transform.rotation.y));
		var hit = player.transform.position;
		// One bump is expected to have printed vibrate twice, and the head must stay within 0.01
		// of the hit point through the shake.
		ShakesThenRollsBack (2);
		Assert.True (Vector3.Distance (hit, player.transform.position) < 0.01f);
		building.transform.position = new Vector3 (0, 6, 100);
		Engine.Frame ();
		var left = player.transform.position;
		Engine.Frame ();
		// Moving the building away ends the contact, after which the head should walk on at 0.5
		// per second, 0.5/60 a frame.
		Assert.Equal (0.5f / 60, Vector3.Distance (left, player.transform.position), 4);
		// A HouseSound box placed at the head's own z touches at once and must add a third
		// vibrate.
		Box ("HouseSound", player.transform.position.z);
		Engine.Frame ();
		ShakesThenRollsBack (3);
		Box ("Finish", player.transform.position.z);
		Engine.Frame ();
		Assert.Contains ("FINISH!!!!", log.ToString ());
	}

	static int[] Playing (GameObject player) => player.GetComponents<AudioSource> ().Select ((source, i) => source.isPlaying ? i : -1).Where (i => i >= 0).ToArray ();

	[Fact]
	public void HitsAndPartingsPlayTheirTagsSources () {
		var player = Player ();
		for (int i = 0; i < 14; i++) player.AddComponent<AudioSource> ();
		player.AddComponent<AudioManager> ();
		player.AddComponent<LegsCollisionManager> ().CardboardMain = player;
		// Each row gives a tag and the index ranges that its hit and its parting may play; a
		// CarSound parting, for one, must play source 6 exactly.
		foreach (var (tag, hit, part) in new[] { ("Building", new[] { 0, 4 }, new[] { 0, 4 }), ("CarSound", new[] { 6, 8 }, new[] { 6, 6 }), ("HouseSound", new[] { 9, 13 }, new[] { 7, 9 }) }) {
			var box = Box (tag, 0);
			Engine.Frame ();
			Assert.InRange (Assert.Single (Playing (player)), hit[0], hit[1]);
			Frames (60);
			box.transform.position = new Vector3 (0, 6, 100);
			Engine.Frame ();
			Assert.InRange (Assert.Single (Playing (player)), part[0], part[1]);
			Frames (60);
		}
	}

	[Fact]
	public void SourceAlreadyPlayingIsNotRestarted () {
		var player = Player ();
		for (int i = 0; i < 14; i++) player.AddComponent<AudioSource> ();
		player.AddComponent<AudioManager> ();
		Engine.Frame ();
		foreach (var source in player.GetComponents<AudioSource> ().Take (5)) source.Play ();
		Frames (30);
		Box ("Building", 0);
		// The five sources started at 1/60 s end at 61/60; a restart at the hit, near 31/60, would
		// still play at 62/60, so all must be silent.
		Frames (31);
		Assert.Empty (Playing (player));
	}

	[Fact]
	public void BuildingHitAnimatesTheHandsAtHalfSpeed () {
		var player = Player ();
		var animator = player.GetComponent<Walker> ().Body.GetComponent<Animator> ();
		player.AddComponent<HandsAnimManager> ().TheAnimator = animator;
		var hand = new GameObject ("Hand");
		hand.AddComponent<Animation> ().states.AddRange (new[] { new AnimationState (), new AnimationState () });
		hand.AddComponent<RightHandAnim> ();
		Box ("CarSound", 0);
		Engine.Frame ();
		// After one frame with only a CarSound box touching, both hand states run at 0.5 and
		// isAnimating stays false; a Building box then sets it.
		Assert.All (hand.GetComponent<Animation> ().states, state => Assert.Equal (0.5f, state.speed));
		Assert.False (animator.GetBool ("isAnimating"));
		Box ("Building", 0);
		Engine.Frame ();
		Assert.True (animator.GetBool ("isAnimating"));
	}

	[Fact]
	public void BodyArmsAndWristsBlendTowardsTheHead () {
		var head = new GameObject ("CardboardMain");
		head.transform.rotation = new Quaternion (0.1f, 0.7f, 0.1f, 0.7f);
		var arm = new GameObject ("Arm").AddComponent<FollowRotation> ();
		var body = new GameObject ("Body").AddComponent<FollowRotationBody> ();
		var wrist = new GameObject ("Wrist").AddComponent<WristFollowRotation> ();
		foreach (dynamic follower in new MonoBehaviour[] { arm, body, wrist }) {
			follower.master = head.transform;
			follower.delay = 0.5f;
		}
		Engine.Frame ();
		Assert.InRange (arm.transform.rotation.x, -0.3f, -0.25f);
		Assert.InRange (wrist.transform.localRotation.y, 0.01f, 0.1f);
		// After 300 more frames, five seconds, arm and wrist match the head's y and z, while the
		// body keeps x and z at 0.
		Frames (300);
		Assert.Equal (0.7f, arm.transform.rotation.y, 2);
		Assert.Equal (0.7f, wrist.transform.localRotation.y, 2);
		Assert.Equal (0.1f, wrist.transform.localRotation.z, 2);
		Assert.Equal (0, body.transform.rotation.x);
		Assert.Equal (0, body.transform.rotation.z);
		Assert.InRange (body.transform.rotation.y, 0.6f, 0.8f);
	}

	[Fact]
	public void HelpPanelShowsUntilClosed () {
		var background = new GameObject ("Background").AddComponent<Canvas> ();
		var panel = new GameObject ("Help");
		var image = panel.AddComponent<Canvas> ();
		var tool = panel.AddComponent<HideTool> ();
		tool.Background = background;
		tool.isHided = false;
		// Both canvases are switched off before the first frame, which turns them back on while
		// isHided is false; after HideInOut the next frame leaves both off.
		image.enabled = background.enabled = false;
		Engine.Frame ();
		Assert.True (image.enabled && background.enabled);
		tool.HideInOut ();
		Engine.Frame ();
		Assert.False (image.enabled || background.enabled);
	}
}
