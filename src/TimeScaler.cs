using UnityEngine;
using UnityEngine.UI;

public class TimeScaler : MonoBehaviour {

	public Text lbl;
	private int speedStep = 2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Switch() {
		// speedStep cycles 0, 1, 2, giving 0.1x, 0.55x and 1.0x. It starts at 2, so the first
		// press gives 0.1x.
		speedStep = (speedStep + 1) % 3;
		Time.timeScale = 0.45f * speedStep + 0.1f;
		lbl.text = Time.timeScale + "x";
	}

}
