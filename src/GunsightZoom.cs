using UnityEngine;

// Used in conjunction with a thirdpersoncamera and an actual 
// gunsight camera (that has them as children)
// this values are all hardcoded for the intended gun model from 
// the prototype.  Adjust for your own models
[RequireComponent (typeof(Camera))]
[System.Serializable]
public class GunsightZoom : MonoBehaviour {
	public float zoomLag = 0.5f;
	private float nextField = 50.0f;
	private float dampVelocityField = 0.4f;

	// fov is the main camera's field of view
	// lag is how long to wait before reaching the fov
	// Update is called once per frame
	public virtual void  Update (){
		// dampVelocityField carries SmoothDamp state between frames; the field of view eases
		// toward the value set on the previous frame.
		camera.fieldOfView = Mathf.SmoothDamp (camera.fieldOfView, nextField, ref dampVelocityField, zoomLag);
		// Holding Sights narrows to 40 and pulls the orbit camera in to 0.4; releasing restores 50
		// and 1. A SmoothOrbitCamera is required on this object.
		if (Input.GetButton("Sights")) {
			nextField = 40.0f;
			((SmoothOrbitCamera)GetComponent(typeof(SmoothOrbitCamera))).distance = 0.4f;
		}
		else {
			nextField = 50.0f;
			((SmoothOrbitCamera)GetComponent(typeof(SmoothOrbitCamera))).distance = 1;
		}
	} 
 }
