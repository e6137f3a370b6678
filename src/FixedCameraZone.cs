using UnityEngine;

// Fixed camera zones can set up camera areas where, if  player
// is in a trigger zone, set to the specific FCZ and look at it from a set spot
// Can also be set to continuously point at the player, though the fixed
// camera-ness of this goes out the window then.
// Grab the player via the find-first CC in the scene or set it up
// manually through the inspector  It uses its colldiers to sense
// when the player is inside it

[RequireComponent(typeof(Collider))]
[System.Serializable]
public class FixedCameraZone : MonoBehaviour {
	public GameObject targetObject;
	public Camera zoneCamera;
	public bool trackPlayer = false;
	public Transform trackTarget;
	
	// set up the camera if not specified via the inspector
	// if the camera is trackng the plyer, set the target accordingly
	// Disable the camera during the start, use the singleton camera
	// manager to do it when called directly
	public virtual void  Start (){
		// Falls back to the first camera found on this object or its children.
		if (zoneCamera == null){
			zoneCamera = (Camera)gameObject.GetComponentInChildren(typeof(Camera));
			if (zoneCamera == null)
				Debug.LogError ("Camera not set or found under hierachy!");
		}
		// Track target order: the inspector value, then targetObject, then the first
		// CharacterController found.
		if ( trackPlayer && trackTarget == null ){
			if (targetObject) { trackTarget = targetObject.transform; }
			else {
				CharacterController c = (CharacterController)FindObjectOfType(typeof(CharacterController));
				if (c != null) { trackTarget = c.transform; }
				else { Debug.LogWarning ("Playing tracking turned on but no character controller found in the scene and no transform manually supplied."); }
			}
		}
		// Without a target object no trigger can ever match, since a collider's gameObject is
		// never null.
		if (targetObject == null) {
			if (trackTarget != null)
				targetObject = trackTarget.gameObject;
			else
				Debug.LogError ("No target object supplied and no player found in the scene!");
		}

		// The zone camera starts off so that only the manager's active camera renders until the
		// target enters.
		zoneCamera.enabled = false;
		AudioListener zoneAudioListener = (AudioListener)zoneCamera.GetComponent(typeof(AudioListener));
		if (zoneAudioListener != null)
			zoneAudioListener.enabled = false;
	}
	
	// just track the target if told to do so;
	public virtual void  Update (){
		if (trackPlayer && trackTarget != null){
			zoneCamera.transform.LookAt(trackTarget);
		}
	}
	
	// if it's the target that enters the zone, switch  the camera to the zone's camera via
	// the manager
	public virtual void  OnTriggerEnter ( Collider collider  ){
		// Matches the collider's own object or its rigidbody's object, so a target whose colliders
		// sit on child objects still counts.
		if(collider.gameObject == targetObject || (collider.attachedRigidbody != null && collider.attachedRigidbody.gameObject == targetObject))
 			CameraManager.instance.SetActiveCamera(zoneCamera);
 	}
 	
 	// if the target exits the zone, set the camera back to the main camera
 	public virtual void  OnTriggerExit ( Collider collider  ){
		// Exit always returns to the main camera, so leaving one of two overlapping zones drops
		// back to main view.
		if(collider.gameObject == targetObject || (collider.attachedRigidbody != null && collider.attachedRigidbody.gameObject == targetObject))
 				CameraManager.instance.RevertToMainCamera();
 	}
 }
