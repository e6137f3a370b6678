/*
 * Drives the scripts through Example, as the command-line host does, and checks the camera
 * manager, the fixed camera zone, the orbit camera, the zoom, the aim ray and the crosshair. Each
 * test sends input lines through Frame or calls script messages directly, then reads the cameras'
 * enabled flags, listeners, transforms and field of view. Parallel runs are off because the scene,
 * the manager instance, the input sets and the quit flag are static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, with the console, where the scripts log and draw, captured.
public class CameraTests {
	private readonly StringWriter console = new StringWriter();

	/// <summary>
	/// Clears the statics an earlier test leaves behind; otherwise FindObjectsOfType would still
	/// find that test's objects.
	/// </summary>
	public CameraTests (){
		UnityEngine.Object.scene.Clear();
		CameraManager.instance = null;
		Application.hasQuit = false;
		Console.SetOut(console);
	}

	private static void AssertNear (Vector3 expected, Vector3 actual){
		Vector3 d = expected - actual;
		// Compares by the sum of absolute differences, so the total error over all three axes must
		// stay under 0.01.
		Assert.True(Math.Abs(d.x) + Math.Abs(d.y) + Math.Abs(d.z) < 0.01f, expected + " != " + actual);
	}

	private static bool ListenerOn (Camera camera){
		return ((AudioListener)camera.GetComponent(typeof(AudioListener))).enabled;
	}

	private static void AssertActive (Example example, Camera on, Camera off){
		Assert.Same(on, example.manager.GetActiveCamera());
		Assert.True(on.enabled && ListenerOn(on));
		Assert.False(off.enabled || ListenerOn(off));
	}

	private static void Frames (Example example, string line, int count){
		for (int i = 0; i < count; i++)
			example.Frame(line);
	}

	[Fact]
	public void ManagerStartsOnTheMainCameraWithOnlyItsListenerOn (){
		// Made before Example, so the manager finds it at Start and switches it off.
		AudioListener stray = new GameObject("Stray").AddComponent<AudioListener>();
		Example example = new Example();
		Assert.Same(example.manager, CameraManager.instance);
		AssertActive(example, example.mainCamera, example.zoneCamera);
		Assert.False(stray.enabled);
	}

	[Fact]
	public void SecondManagerLogsAndTakesOver (){
		// Awake runs inside AddComponent, so the second manager meets the first one already
		// registered.
		new GameObject("First").AddComponent<CameraManager>();
		CameraManager second = new GameObject("Second").AddComponent<CameraManager>();
		Assert.Contains("Already an instance of a camera manager", console.ToString());
		Assert.Same(second, CameraManager.instance);
	}

	[Fact]
	public void ManagerWithoutMainCameraLogsAndHasNoActiveCamera (){
		CameraManager manager = new GameObject("Manager").AddComponent<CameraManager>();
		manager.Start();
		Assert.Contains("Main camera not specified and Camera.main is not valid", console.ToString());
		Assert.Contains("No default camera found", console.ToString());
		Assert.Null(manager.GetActiveCamera());
	}

	[Fact]
	public void ManagerSwitchesCamerasAndListeners (){
		Example example = new Example();
		example.manager.SetActiveCamera(example.zoneCamera);
		AssertActive(example, example.zoneCamera, example.mainCamera);
		example.manager.RevertToMainCamera();
		AssertActive(example, example.mainCamera, example.zoneCamera);
	}

	[Fact]
	public void ZoneTakesTheViewWhileThePlayerIsInside (){
		Example example = new Example();
		Assert.Same(example.zoneCamera, example.zone.zoneCamera);
		// The player at (0,0,10) is at the zone's centre; at (0,0,3) it is 7 away on z, past the
		// half-width of 2, so Frame sends OnTriggerExit.
		example.Frame("0 10 0 0");
		AssertActive(example, example.zoneCamera, example.mainCamera);
		example.Frame("0 3 0 0");
		AssertActive(example, example.mainCamera, example.zoneCamera);
	}

	[Fact]
	public void ZoneMatchesOnlyTheTargetOrItsRigidbody (){
		Example example = new Example();
		// This object has no Rigidbody on itself or on a parent, so the view stays on the main
		// camera.
		example.zone.OnTriggerEnter(new GameObject("Other").AddComponent<Collider>());
		AssertActive(example, example.mainCamera, example.zoneCamera);
		GameObject hand = new GameObject("Hand");
		// As a child of the player, the hand's attachedRigidbody walks up to the player's
		// Rigidbody.
		hand.transform.parent = example.player.transform;
		Collider handCollider = hand.AddComponent<Collider>();
		example.zone.OnTriggerEnter(handCollider);
		AssertActive(example, example.zoneCamera, example.mainCamera);
		example.zone.OnTriggerExit(handCollider);
		AssertActive(example, example.mainCamera, example.zoneCamera);
	}

	[Fact]
	public void ZoneCameraLooksAtThePlayer (){
		Example example = new Example();
		example.Frame("2 0 0 0");
		Transform zoneCamera = example.zoneCamera.transform;
		// Player at (2,0,0) and zone camera at (6,3,10): the expected forward is (-4,-3,-10)
		// normalized.
		AssertNear((example.player.transform.position - zoneCamera.position).normalized, zoneCamera.forward);
	}

	[Fact]
	public void OrbitCameraSettlesBehindThePlayer (){
		Example example = new Example();
		Assert.True(Screen.lockCursor && !Screen.showCursor);
		Rigidbody body = example.mainCamera.gameObject.AddComponent<Rigidbody>();
		// The Rigidbody was added after Start, so Start runs again to freeze its rotation.
		example.orbit.Start();
		Assert.True(body.freezeRotation);
		example.Frame("0 0 0 0");
		// The target is the player plus (0,1,0), with the camera 1 behind it at heading 0, giving
		// (0,1,-1); 200 frames of 0.02 s at heading 90 bring it round to the -x side.
		AssertNear(new Vector3(0, 1, -1), example.mainCamera.transform.position);
		Frames(example, "0 0 90 0", 200);
		AssertNear(new Vector3(-1, 1, 0), example.mainCamera.transform.position);
		AssertNear(new Vector3(1, 0, 0), example.mainCamera.transform.forward);
	}

	[Fact]
	public void PitchFollowsMouseYWithinItsLimits (){
		Example example = new Example();
		example.orbit.yMaxLimit = 10;
		// A Mouse Y of -1 pitches the camera down until yMaxLimit 10 stops it; with invertY the
		// same input pitches it up until yMinLimit 0.
		Frames(example, "0 0 0 -1", 100);
		Assert.Equal(10, example.mainCamera.transform.eulerAngles.x, 2);
		example.orbit.invertY = true;
		example.orbit.yMinLimit = 0;
		Frames(example, "0 0 0 -1", 100);
		Assert.Equal(0, example.mainCamera.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void CameraKeepsInFrontOfWallsAndOffSides (){
		GameObject backWall = new GameObject("Back Wall");
		backWall.transform.position = new Vector3(0, 1, -0.8f);
		// The back wall spans z -0.9 to -0.7, inside the 1-unit orbit behind the player; the
		// pillar spans x -0.15 to -0.05 and z -0.55 to -0.45.
		backWall.AddComponent<Collider>().size = new Vector3(4, 4, 0.2f);
		GameObject pillar = new GameObject("Pillar");
		pillar.transform.position = new Vector3(-0.1f, 1, -0.5f);
		pillar.AddComponent<Collider>().size = new Vector3(0.1f, 4, 0.1f);
		Example example = new Example();
		example.Frame("0 0 0 0");
		AssertNear(new Vector3(0.05f, 1, -0.5f), example.mainCamera.transform.position);
	}

	[Fact]
	public void EscapeQuits (){
		Example example = new Example();
		example.Frame("0 0 0 0");
		Assert.False(Application.hasQuit);
		example.Frame("0 0 0 0 esc");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void SightsZoomInWhileHeld (){
		Example example = new Example();
		// 150 frames of 0.02 s give 3 s for the field of view to settle within 1 degree.
		Frames(example, "0 0 0 0 sights", 150);
		Assert.Equal(40, example.mainCamera.fieldOfView, 1);
		Assert.Equal(0.4f, example.orbit.distance);
		Frames(example, "0 0 0 0", 150);
		Assert.Equal(50, example.mainCamera.fieldOfView, 1);
		Assert.Equal(1, example.orbit.distance);
	}

	[Fact]
	public void AimPointStopsAtTheFirstColliderElseAtRange (){
		Example example = new Example();
		example.Frame("0 0 0 0");
		// From the player at the origin facing +z, the ray meets the wall's near face at 20 - 0.5
		// = 19.5; facing +x it hits nothing, so the point sits at the range of 50.
		AssertNear(new Vector3(0, 0, 19.5f), example.rayCast.weaponTarget.position);
		example.Frame("0 0 90 0");
		AssertNear(new Vector3(50, 0, 0), example.rayCast.weaponTarget.position);
	}

	[Fact]
	public void CrosshairIsDrawnOnTheAimPointOnlyWhileItsCameraIsOn (){
		Example example = new Example();
		example.Frame("0 0 0 0");
		Vector3 aim = example.mainCamera.WorldToScreenPoint(example.rayCast.weaponTarget.position);
		// The 32x32 crosshair is centred on the aim point, and y is flipped from the screen's
		// bottom-left origin to GUI's top left, with a height of 600.
		Assert.Contains("GUI.DrawTexture " + new Rect(aim.x - 16, 600 - aim.y - 16, 32, 32), console.ToString());
		console.GetStringBuilder().Clear();
		// Inside the zone the main camera is off, so no crosshair is drawn.
		example.Frame("0 10 0 0");
		Assert.DoesNotContain("GUI.DrawTexture", console.ToString());
	}

	[Fact]
	public void GizmosDrawTheAimLineAndIcon (){
		Example example = new Example();
		example.Frame("0 0 0 0");
		Assert.Contains("Gizmos.DrawLine RGBA(1, 0, 0, 1) (0.00, 0.00, 0.00) (0.00, 0.00, 19.50)", console.ToString());
		Assert.Contains("Gizmos.DrawIcon CrosshairIcon.psd (0.00, 0.00, 19.50)", console.ToString());
	}
}
