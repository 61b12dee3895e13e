using UnityEngine;


[ExecuteInEditMode]
public class Pixelizer : MonoBehaviour {
	public Material material;
	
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

	int width;
	int height;

	Renderer rend;
	Material copy;
	
	void Start() {

	}

	/// <summary>
	/// Clones the material per renderer and leaves width and height at zero until a main texture
	/// exists, so Update keeps retrying; each retry releases the previous copy.
	/// </summary>
	void Init() {
		if (material == null) return;
		
		rend = GetComponent<Renderer>();
		if (rend == null) return;
		
		if (copy != null) DestroyImmediate(copy);
		copy = new Material(material);
		rend.sharedMaterial = copy;
		if (rend.sharedMaterial.mainTexture == null) return;
		width = rend.sharedMaterial.mainTexture.width;
		height = rend.sharedMaterial.mainTexture.height;

		rend.sharedMaterial.SetInt("_Width", width);
		rend.sharedMaterial.SetInt("_Height", height);
	}

	void Update() {
		// While the size is unknown, Init runs every frame and makes a fresh material copy in
		// place of the last.
		if (rend == null || width == 0 || height == 0) Init();
		if (rend == null) return;

		// Reads the field, so values written to it directly skip the 1 to 100 clamp.
		rend.sharedMaterial.SetFloat("_Pixelation", _pixelation);
	}


}
