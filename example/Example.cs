// The start: does the engine's part for the scripts in src/. It builds the scene in code, sends the
// engine's messages in the engine's order, and runs one frame for each line of standard input:
// <player x> <player z> <player heading in degrees> <Mouse Y> [sights] [esc]
using System;
using System.Globalization;
using UnityEngine;

public class Example {
	public readonly GameObject player = new GameObject("Player");
	private readonly CharacterController playerCollider;
	public readonly Camera mainCamera, zoneCamera;
	public readonly SmoothOrbitCamera orbit;
	public readonly GunsightZoom zoom;
	public readonly CameraRayCast rayCast;
	public readonly FixedCameraZone zone;
	private readonly Collider zoneBox;
	public readonly CameraManager manager;
	/// <summary>
	/// Counts frames for the output line; it is pre-incremented at the return, so the first line
	/// reads frame 1.
	/// </summary>
	private int frame;

	public static void Main (){
		Example example = new Example();
		string line;
		// The loop stops when a script calls Application.Quit, as on the esc word, or when input
		// runs out.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			Console.WriteLine(example.Frame(line));
	}

	public Example (){
		Screen.width = 800;
		Screen.height = 600;
		// Every frame is taken to last 0.02 s, so 50 input lines make one second of smoothing.
		Time.deltaTime = 0.02f;

		playerCollider = player.AddComponent<CharacterController>();
		playerCollider.size = new Vector3(1, 2, 1);
		player.AddComponent<Rigidbody>();

		GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		mainCamera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<AudioListener>();
		orbit = cameraObject.AddComponent<SmoothOrbitCamera>();
		orbit.target = player.transform;
		orbit.targetOffset = new Vector3(0, 1, 0);
		// Bit 0 only, so layer 0, where the wall sits, is in this mask and the zone's layer 2 is
		// not.
		orbit.lineOfSightMask = 1;
		zoom = cameraObject.AddComponent<GunsightZoom>();
		rayCast = cameraObject.AddComponent<CameraRayCast>();
		rayCast.weaponObject = player.transform;
		rayCast.weaponTarget = new GameObject("Weapon Target").transform;
		rayCast.crosshairImage = new Texture2D(32, 32);
		rayCast.range = 50;

		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 1, 20);
		wall.AddComponent<Collider>().size = new Vector3(20, 4, 1);

		// Layer 2 is outside the default Linecast mask and outside lineOfSightMask 1, so lines
		// pass through the zone's box.
		GameObject zoneObject = new GameObject("Zone") { layer = 2 };
		zoneObject.transform.position = new Vector3(0, 0, 10);
		zoneBox = zoneObject.AddComponent<Collider>();
		zoneBox.size = new Vector3(4, 4, 4);
		zone = zoneObject.AddComponent<FixedCameraZone>();
		zone.trackPlayer = true;
		GameObject zoneCameraObject = new GameObject("Zone Camera");
		// Parented so that the zone's hierarchy holds this camera; a test checks that
		// zone.zoneCamera is this one.
		zoneCameraObject.transform.parent = zoneObject.transform;
		zoneCameraObject.transform.position = new Vector3(6, 3, 10);
		zoneCamera = zoneCameraObject.AddComponent<Camera>();
		zoneCameraObject.AddComponent<AudioListener>();

		manager = new GameObject("Camera Manager").AddComponent<CameraManager>();

		// The stubs run only Awake, so each Start is called once here, before the first frame.
		manager.Start();
		zone.Start();
		orbit.Start();
		rayCast.Start();
	}

	// Runs one frame for an input line and returns the frame's line.
	public string Frame (string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The first four words must parse as invariant-culture numbers, and a line with fewer
		// throws; later words are flags, found in any order.
		float[] values = Array.ConvertAll(words[..4], w => float.Parse(w, CultureInfo.InvariantCulture));
		// Taken before the move, so comparing it with InZone after the move detects a crossing.
		bool wasInZone = InZone();
		player.transform.position = new Vector3(values[0], 0, values[1]);
		player.transform.rotation = Quaternion.Euler(0, values[2], 0);
		Input.axes["Mouse Y"] = values[3];
		// Cleared each frame, so "sights" and "esc" hold only for the line that names them.
		Input.buttons.Clear();
		if (Array.IndexOf(words, "sights") >= 0)
			Input.buttons.Add("Sights");
		Input.keysUp.Clear();
		if (Array.IndexOf(words, "esc") >= 0)
			Input.keysUp.Add(KeyCode.Escape);

		// Engine order: the physics step with its trigger messages, then Update, LateUpdate, GUI
		// and gizmos.
		rayCast.FixedUpdate();
		// Enter and exit fire only on a change; a player staying inside or outside sends nothing.
		if (InZone() && !wasInZone)
			zone.OnTriggerEnter(playerCollider);
		else if (!InZone() && wasInZone)
			zone.OnTriggerExit(playerCollider);
		zone.Update();
		zoom.Update();
		orbit.Update();
		orbit.LateUpdate();
		rayCast.OnGUI();
		rayCast.OnDrawGizmos();

		return FormattableString.Invariant($"frame {++frame}: active {manager.GetActiveCamera().gameObject.name}, camera {mainCamera.transform.position} {mainCamera.transform.eulerAngles} fov {mainCamera.fieldOfView:F2}, weapon target {rayCast.weaponTarget.position}, zone camera {zoneCamera.transform.eulerAngles}");
	}

	// The trigger: whether the player's position lies in the zone's box.
	private bool InZone (){
		// The box is centred on the zone, and size 4 gives half-widths of 2: a player at (0,0,10)
		// is inside, while (0,0,3) is 7 away on z and outside.
		Vector3 d = player.transform.position - zoneBox.transform.position;
		return Math.Abs(d.x) <= zoneBox.size.x / 2 && Math.Abs(d.y) <= zoneBox.size.y / 2 && Math.Abs(d.z) <= zoneBox.size.z / 2;
	}
}
