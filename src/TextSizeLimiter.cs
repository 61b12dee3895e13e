/*
 * Sets txt's font size from sizes, indexed by the text's character count, at Start and whenever
 * the length changes; so sizes[3] applies to a three-character text. Lengths past the end of the
 * list keep the current size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextSizeLimiter : MonoBehaviour {

	public Text txt;
	public List<int> sizes;
	private int prevLength = 0;

	// Use this for initialization
	void Start () {
		prevLength = txt.text.Length;
		if (prevLength >= 0 && prevLength < sizes.Count) {
			txt.fontSize = sizes [prevLength];
		}
	}
	
	// Update is called once per frame
	void Update () {
		int thisLength = txt.text.Length;
		if (thisLength != prevLength) {
			prevLength = thisLength;
			if (prevLength >= 0 && prevLength < sizes.Count) {
				txt.fontSize = sizes [prevLength];
			}
		}
	}
}
