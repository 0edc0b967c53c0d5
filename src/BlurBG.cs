/*
 * Enables a blur effect while this object is active, using the assigned one or else the main
 * camera's.
 */
using UnityEngine;

public class BlurBG : MonoBehaviour {

	public BlurEffect LoadBlurEffect;

	private BlurEffect blurEffect;

	public bool disableInNextTime = true;
	
	private void Awake () {
		blurEffect = LoadBlurEffect ?? InterfaceController.MainCamera.GetComponent<BlurEffect>();
	}

	private void OnEnable(){

		if (blurEffect) {
			blurEffect.enabled = true;
		}
		
	}

	void OnDisable(){
		if (blurEffect) {

			// A false flag skips turning the blur off once, then resets itself to true.
			if (!disableInNextTime)
			{
				disableInNextTime = true;
				return;
			}
			blurEffect.enabled = false;
		}
	}
}
