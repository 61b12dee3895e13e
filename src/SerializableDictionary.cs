/*
 * Lets Unity serialize a dictionary by copying its pairs into parallel key and value lists before
 * serialization, then rebuilding the dictionary from those lists afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	private List<TKey> keys = new List<TKey>();
	
	[SerializeField]
	private List<TValue> values = new List<TValue>();
	
	public void OnBeforeSerialize()
	{
		keys.Clear();
		values.Clear();

		foreach (var pair in this)
		{
			keys.Add(pair.Key);
			values.Add(pair.Value);
		}
	}

	public void OnAfterDeserialize()
	{
		Clear();

		// Lists of different lengths mean Unity could not serialize one of the types, and a
		// duplicate key would also make Add throw.
		if (keys.Count != values.Count)
			throw new Exception(string.Format("there are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", keys.Count, values.Count));

		for (int i = 0; i < keys.Count; i++)
			Add(keys[i], values[i]);
	}
}
