/*
 * Serializable triple of ints ordered lexicographically: i1 first, then i2, then i3. The string
 * constructor strips spaces and parentheses and splits on commas, so ToString's "(1, 2, 3)" parses
 * back. Compare delegates to CompareTo, so any instance can act as the comparer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public struct Triplet : IComparer<Triplet> {

	[SerializeField] private int _i1;
	[SerializeField] private int _i2;
	[SerializeField] private int _i3;

	public Triplet(int i1, int i2, int i3) {
		_i1 = i1;
		_i2 = i2;
		_i3 = i3;
	}

	public Triplet(string key) {
		key = key.Replace (" ", string.Empty);
		key = key.Replace ("(", string.Empty);
		key = key.Replace (")", string.Empty);
		string[] ss = key.Split (',');
		int i1 = -1;
		int i2 = -1;
		int i3 = -1;
		// int.TryParse writes 0 when a part is not a number, so only missing parts keep -1.
		if (ss.Length > 0) int.TryParse (ss [0], out i1);
		if (ss.Length > 1) int.TryParse (ss [1], out i2);
		if (ss.Length > 2) int.TryParse (ss [2], out i3);
		_i1 = i1;
		_i2 = i2;
		_i3 = i3;
	}

	public int i1 { get { return _i1; } }
	public int i2 { get { return _i2; } }
	public int i3 { get { return _i3; } }

	public int CompareTo(Triplet t) {
		if (i1 < t.i1) return -1;
		if (i1 > t.i1) return 1;
		if (i2 < t.i2) return -1;
		if (i2 > t.i2) return 1;
		if (i3 < t.i3) return -1;
		if (i3 > t.i3) return 1;
		return 0;
	}

	public int Compare(Triplet t1, Triplet t2) {
		return t1.CompareTo (t2);
	}

	public override string ToString() {
		return "(" + i1 + ", " + i2 + ", " + i3 + ")";
	}
}
