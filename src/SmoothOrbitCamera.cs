using System;
using UnityEngine;

/*
	This camera smoothes out rotation around the y-axis and x-axis.
	Horizontal Orbit Speed and Vertical Orbit Speed control how fast the camera orbits on each axis.
	yMinLimit and yMaxLimit define the maximum and let y-axis bounds.
	The y-axis is the vertical axis.
	
	The smoothing on LateUpdate makes the
	camera wait until the Update function of the boat is finished
	before moving itself.
*/

[AddComponentMenu ("Third Person Camera/Smooth Mouse Orbit")]
[RequireComponent(typeof(Camera))]
[Serializable]
public class SmoothOrbitCamera : MonoBehaviour {
	
	/// <summary>
	/// Must be set before Start, which reads it unchecked.
	/// </summary>
	public Transform target;
	public Vector3 targetOffset = Vector3.zero;
	public float distance = 1.0f;
	public LayerMask lineOfSightMask = 0;
	public float backMinDistance = 0.2f;
	public float sideMinDistance = 0.1f;
	
	public float distanceLag= 0.5f;
	
	public float  ySpeed = 600.0f;
	public float xSpeed = 600.0f;
	
	/// <summary>
	/// Pitch limits in degrees for the vertical orbit.
	/// </summary>
	public int yMinLimit = -60;
	public int yMaxLimit = 120;
	
	public float horizontalLag = 0.5f;
	public float verticalLag = 0.2f;
	
	public bool invertY;
	
	public float xMaxLimit = 90;
	public float xMinLimit = -90.0f;	// look left and right
	
	// extra adjustment to the x to look a little to the side
	private float extraXRot = 0.0f;	
	/// <summary>
	/// Overwritten with distance in Start.
	/// </summary>
	private float currentDistance = 10.0f;
	private float x = 0.0f;
	private float y = 0.0f;
	
	private float distanceVelocity = 0.0f;
	private float xVelocity = 0.0f;
	private float yVelocity = 0.0f;
	
	private float newY;
	
	public virtual void  Start (){
		// Starting yaw comes from the target's heading so the camera does not swing round on the
		// first frame.
		x = target.eulerAngles.y;
		currentDistance = distance;
		
		if (rigidbody) { rigidbody.freezeRotation = true; }
		
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}
	
	public virtual void  Update (){
		// for escape out, making it easy
		if (Input.GetKeyUp(KeyCode.Escape))
			Application.Quit();
	}

	/// <summary>
	/// LateUpdate runs after every Update, so the target has already moved this frame.
	/// </summary>
	public virtual void  LateUpdate (){
		
		if (target) {
			newY = y;
			float mouseY = (!invertY) ? Input.GetAxis ("Mouse Y") : Input.GetAxis ("Mouse Y") * -1;
			
			// Mouse movement is scaled by speed and frame time, e.g. 0.1 × 600 × 0.016 ≈ 0.96
			// degrees per frame, then clamped to the limits.
			newY -= mouseY * ySpeed * Time.deltaTime;
			newY = Mathf.Clamp (newY, yMinLimit, yMaxLimit);

			// clamp variables
			float nextX = x + extraXRot;

			// get the x and y position on the target
			x = Mathf.SmoothDampAngle (x, target.rotation.eulerAngles.y + extraXRot, ref xVelocity, horizontalLag);
			y = Mathf.SmoothDampAngle (y, newY, ref yVelocity, verticalLag);

			// generate the  rotation
			Quaternion rotation = Quaternion.Euler (y, nextX, 0);
			
			// calculate the desired distance & generate position
			Vector3 targetPosition = target.position + targetOffset;
			// Direction from the target back toward the camera.
			Vector3 direction = rotation * -Vector3.forward;

			// GunsightZoom changes distance, so this easing makes the zoom glide instead of jump.
			currentDistance = Mathf.SmoothDamp (currentDistance, distance, ref distanceVelocity, distanceLag);
			Vector3 position = targetPosition + (direction * currentDistance);
			position = AdjustLineOfSight (position, targetPosition);

			
			transform.rotation = rotation;
			transform.position = position;
			
			AdjustSideCollisions ();
		}
	}
	
	public virtual Vector3  AdjustLineOfSight ( Vector3 newPosition ,   Vector3 target  ){
		RaycastHit hit;
		if (Physics.Linecast (target, newPosition, out hit, lineOfSightMask.value)) {
			// reset for smoothdamp
			distanceVelocity = 0;
			
			// Places the camera backMinDistance short of the hit, on the target side; the velocity
			// reset restarts the distance smoothing.
			return hit.point + ((target - hit.point).normalized * backMinDistance);
		} else {
			return newPosition;
		}
	}

	public virtual void  AdjustSideCollisions (){
		RaycastHit sideHitLeft;
		// A wall closer than sideMinDistance pushes the camera out to exactly that distance; the
		// right check then uses the already moved position.
		if (Physics.Raycast (transform.position, -transform.right, out sideHitLeft, sideMinDistance, lineOfSightMask.value))
		{
			transform.position = sideHitLeft.point + ((transform.position - sideHitLeft.point).normalized * sideMinDistance);
		}
		
		RaycastHit sideHitRight;	
		if (Physics.Raycast (transform.position, transform.right, out sideHitRight, sideMinDistance, lineOfSightMask.value))
		{
			transform.position = sideHitRight.point + ((transform.position - sideHitRight.point).normalized * sideMinDistance);
		}
	}
 }
