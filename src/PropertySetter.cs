/*
 * Set replaces this object's property reference with val only when both share a runtime type, and
 * no member of either object changes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PropertySetter
{
    public UnityEngine.Object property;
    public UnityEngine.Object val;
    public Type type;
    public GameObject go;

    public void Set()
    {
        if (property.GetType() != val.GetType())
        {
            return;
        }
        property = val;
    }
}
