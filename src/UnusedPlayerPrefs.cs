/*
 * On Start, reads a fixed list of integer PlayerPrefs keys with GetInt and discards every returned
 * value, so the method keeps no state of its own.
 */
using UnityEngine;

public class UnusedPlayerPrefs : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.GetInt("colect", 0);
		PlayerPrefs.GetInt("flyLock", 0);
		PlayerPrefs.GetInt("dragon", 0);
		PlayerPrefs.GetInt("pageBytton", 0);
		// The only key read with a non-zero default, 51; every other call defaults to 0.
		PlayerPrefs.GetInt("pixel", 51);
		PlayerPrefs.GetInt("numTask", 0);
		PlayerPrefs.GetInt("page", 0);
		PlayerPrefs.GetInt("openBunny", 0);
		PlayerPrefs.GetInt("openBackzombi", 0);
		PlayerPrefs.GetInt("openBackninjaturtles", 0);
		PlayerPrefs.GetInt("openBackpirate", 0);
		PlayerPrefs.GetInt("openBackviking", 0);
		PlayerPrefs.GetInt("openBackdemon", 0);
		PlayerPrefs.GetInt("openBackpilot", 0);
		PlayerPrefs.GetInt("openBackdino", 0);
		PlayerPrefs.GetInt("openBackarmyman", 0);
		// Repeats the openBackviking read from above.
		PlayerPrefs.GetInt("openBackviking", 0);
		PlayerPrefs.GetInt("bActiv", 0);
		// Groups of keys follow: five each with the prefixes b, z and n, and six with p, each
		// numbered from 0.
		PlayerPrefs.GetInt("b0", 0);
		PlayerPrefs.GetInt("b1", 0);
		PlayerPrefs.GetInt("b2", 0);
		PlayerPrefs.GetInt("b3", 0);
		PlayerPrefs.GetInt("b4", 0);
		PlayerPrefs.GetInt("z0", 0);
		PlayerPrefs.GetInt("z1", 0);
		PlayerPrefs.GetInt("z2", 0);
		PlayerPrefs.GetInt("z3", 0);
		PlayerPrefs.GetInt("z4", 0);
		PlayerPrefs.GetInt("n0", 0);
		PlayerPrefs.GetInt("n1", 0);
		PlayerPrefs.GetInt("n2", 0);
		PlayerPrefs.GetInt("n3", 0);
		PlayerPrefs.GetInt("n4", 0);
		PlayerPrefs.GetInt("p0", 0);
		PlayerPrefs.GetInt("p1", 0);
		PlayerPrefs.GetInt("p2", 0);
		PlayerPrefs.GetInt("p3", 0);
		PlayerPrefs.GetInt("p4", 0);
		PlayerPrefs.GetInt("p5", 0);
		// Single keys follow, each a two-letter prefix with a digit.
		PlayerPrefs.GetInt("vi0", 0);
		PlayerPrefs.GetInt("de0", 0);
		PlayerPrefs.GetInt("pi5", 0);
		PlayerPrefs.GetInt("di5", 0);
		PlayerPrefs.GetInt("ar5", 0);

	}

}
