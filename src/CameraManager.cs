using UnityEngine;

[System.Serializable]
public class CameraManager : MonoBehaviour {

	public Camera mainCamera;
	public static CameraManager instance;
	
	private Camera m_activeCamera;
	// sets up the singleton
	
	public virtual void  Awake (){
		// The check only logs; the newest manager still replaces the stored instance.
		if ( instance != null )
			Debug.Log ("Error:  Already an instance of a camera manager.  Should only be one",this);
		instance = this;
	}
	
	// sets up the camera fof the first time;  should only be called once
	// goes through all audio listeners disabling them
	public virtual void  Start (){
		if (mainCamera == null) {
			if (Camera.main == null) {
				Debug.LogError ("Error: Main camera not specified and Camera.main is not valid!");
			} else {
				mainCamera = Camera.main;
			}
		}

		// All listeners are switched off first so that only the active camera's listener ends up
		// enabled, since Unity expects one listener at a time.
		foreach (AudioListener audioListener in FindObjectsOfType(typeof(AudioListener))){
			audioListener.enabled = false;
		}
		
		m_activeCamera = mainCamera;
		if (m_activeCamera == null)
			Debug.LogWarning("No default camera found in scene!");
		else {
			AudioListener cameraAudioListener = (AudioListener)m_activeCamera.GetComponent(typeof(AudioListener));
			if (cameraAudioListener != null)
				cameraAudioListener.enabled = true;
			m_activeCamera.enabled = true;
		}
	}
	
	// used by the motor
	public virtual Camera  GetActiveCamera (){
		return m_activeCamera;
	}
	
	// use by FixedCameraZone on zone enter
	public virtual void  SetActiveCamera ( Camera cam  ){
		// The outgoing camera and its listener are turned off before the switch, so only one
		// camera and listener stay on.
		if (m_activeCamera) {
			AudioListener a = (AudioListener)m_activeCamera.GetComponent(typeof(AudioListener));
		
			if (a != null)
				a.enabled = false;
			m_activeCamera.enabled = false;
		}
		
		m_activeCamera = cam;
		// cam must not be null here, because its components are read without a check.
		AudioListener l = (AudioListener)m_activeCamera.GetComponent(typeof(AudioListener));

		if (l != null)
			l.enabled = true;
		m_activeCamera.enabled = true;
	}
	
	public virtual void  RevertToMainCamera (){
		SetActiveCamera (mainCamera);
	}
 }
