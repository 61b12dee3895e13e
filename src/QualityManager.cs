/*
 * At start, writes the graphics and system memory sizes in megabytes to an optional label, and
 * drops to quality level 0 when graphics memory is under 256 MB.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityManager : MonoBehaviour
{
    public Text lblInfo;
    // Use this for initialization
    void Start()
    {
        if (lblInfo != null)
        {
            lblInfo.text = SystemInfo.graphicsMemorySize + "\n" + SystemInfo.systemMemorySize;
        }
        if (SystemInfo.graphicsMemorySize < 256)
        {
            QualitySettings.SetQualityLevel(0);
        }
    }
}
