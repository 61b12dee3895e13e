/*
 * Base type for the secret unlock behaviours, plus a singleton that calls Initialize on each
 * listed one in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecretContent : MonoBehaviour
{
	public virtual void Initialize()
	{
	}
}

public class SecretContentController : MonoSingleton<SecretContentController> 
{
	public List<SecretContent> list;

	private void Start()
	{
		for (int i = 0; i < list.Count; i++)
			list[i].Initialize();
	}
}
