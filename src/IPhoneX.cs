/*
 * Awake shifts the combination and anchor transforms 0.5 units down in world space when the
 * lowercased device model matches either listed identifier.
 */
using UnityEngine;

public class IPhoneX : MonoBehaviour
{
    public Transform combination;
    public Transform anchor;

    void Awake()
    {
        string model = SystemInfo.deviceModel.ToLower();

        if (model.Equals("iphone10,3") || model.Equals("iphone10,6"))
        {
            combination.position += Vector3.down * 0.5f;
            anchor.position += Vector3.down * 0.5f;
        }
    }
}
