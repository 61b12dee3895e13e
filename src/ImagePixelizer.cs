/*
 * Each frame, including in the editor, passes a screen-scaled pixelation value to the image's
 * material.
 */
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class ImagePixelizer : MonoBehaviour {
	public Image img;
	public Material mat;
	
	[Range(1f, 100f)] public float _pixelation;
	public float pixelation {
		get {
			return _pixelation;
		}
		set {
			_pixelation = value;
			
			if (_pixelation < 1) _pixelation = 1;
			if (_pixelation > 100) _pixelation = 100;
		}
	}

	int width = 320;
	int height = 480;

	void Start() {
		width = Screen.width;
		height = Screen.height;

		mat.SetInt("_Width", width);
		mat.SetInt("_Height", height);
	}

	void Update() {
		if (img == null) return;
		// The first factor reduces to the screen width, which is divided by a factor that grows
		// with pixelation. At 320 by 480, pixelation 1 gives 320 and pixelation 2 gives about 255.
		float f = (((float)width)/height)*height / (1 + (pixelation-1)/(1887f/height));
		img.material.SetFloat("_Pixelation", f);
	}
}
