using UnityEngine;

// Casts a ray from the camera to probe points to aid in aiming a weapon
// Used for the gun target in the AngryBots scene
// sets the weaponTarget's position to the point retrieved from the ray trace
// then can be probed for that data later. Mainly for bullets spawning and heading to the proper direction
[System.Serializable]
public class CameraRayCast : MonoBehaviour {

	public Transform weaponTarget;
	public Transform weaponObject;
	public Texture2D crosshairImage ;
	public float range = 50.0f;
	
	// Use this for initialization
	public virtual void Start (){ 
	} 
 	
 	/// <summary>
 	/// The target is first placed at full range along the aim line, then pulled back to the first
 	/// hit, so it is never farther than range.
 	/// </summary>
 	public virtual void FixedUpdate (){
 		// cache the vector of the weapon's forward vector
		Vector3 forward = weaponObject.forward;
		// generally, the weapon's rotation should be equal to the character controller's, once
		// we grab its y component, that's where we shoot to.  can aim downward!
		forward.y = transform.forward.y;
 		// get the point & cache it in the weapon target for other game objects possibly later
		weaponTarget.position = weaponObject.position + forward.normalized*range;
		RaycastHit hit;

		// No layer mask is passed, so the default raycast layers decide what stops the line.
		if (Physics.Linecast (weaponObject.position, weaponTarget.position, out hit))
			weaponTarget.position = hit.point;
	}
	
	// draws the crosshair in the center of the screen
	public virtual void  OnGUI (){
		// Drawn only while this object's own camera is enabled.
		if (camera.enabled) {
			Vector3 position = camera.WorldToScreenPoint(weaponTarget.position);
		 	// Screen y grows upward but GUI y grows downward, hence Screen.height minus; half
		 	// sizes center the image, e.g. height 600, y 200, 32px image gives top 384.
		 	GUI.DrawTexture(new Rect(position.x - crosshairImage.width / 2, Screen.height - (position.y + (crosshairImage.height / 2)), crosshairImage.width, crosshairImage.height), crosshairImage);
		}
	}
	
	public virtual void  OnDrawGizmos (){
		Gizmos.color = Color.red;
		Gizmos.DrawLine (weaponObject.position, weaponTarget.position);
		Gizmos.DrawIcon (weaponTarget.position, "CrosshairIcon.psd");
	}
 }
