/*
 * Holds a static Y value, Ground.level, that other code can read without a reference to an
 * instance.
 */
using UnityEngine;

public class Ground : MonoBehaviour {
    public static float level = -1.8825f;
}
