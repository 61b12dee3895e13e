/*
 * Plain data for duck poses: each entry places one slot by local position, Euler rotation and
 * scale, which defaults to one, and may name a dress to put on.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DuckAnimState
{
    public DuckStateParameter[] parameters;
}

public class DuckAnimFrame : ScriptableObject
{
    public List<DuckSlotState> parameters;
}

[System.Serializable]
public class DuckSlotState
{
    public Slot.Type slot;
    public Vector3 position;
    public Vector3 rotation;
    public Dress dress;
    public Vector3 scale = Vector3.one;
}

[System.Serializable]
public class DuckStateParameter : MonoBehaviour
{
    public Slot.Type slot;
    public Vector3 position;
    public Vector3 rotation;
    public Dress dress;
    public Vector3 scale = Vector3.one;
}
