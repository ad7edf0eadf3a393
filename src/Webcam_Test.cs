using UnityEngine;
using UnityEngine.UI;

public class Webcam_Test : MonoBehaviour {

	WebCamTexture FrontCam;

	void Start () {
        FrontCam = new WebCamTexture();
        FrontCam.requestedWidth = 640;
        FrontCam.requestedHeight = 360;
		FrontCam.Play();
		// If the camera failed to start, the material keeps its texture.
		if (FrontCam.isPlaying) {
            GetComponent<RawImage>().material.mainTexture = FrontCam;
		}
	}

	// The camera is stopped with the object, so the device does not keep running, locked.
	void OnDestroy () {
		if (FrontCam != null) FrontCam.Stop();
	}
}
