using UnityEngine;
using UnityEngine.UI;

public class Webcam_Test : MonoBehaviour {

	void Start () {
        WebCamTexture FrontCam = new WebCamTexture();
        FrontCam.requestedWidth = 640;
        FrontCam.requestedHeight = 360;
		FrontCam.Play();
		// If the camera failed to start, the material keeps its texture.
		if (FrontCam.isPlaying) {
            GetComponent<RawImage>().material.mainTexture = FrontCam;
		}
	}
}
