using UnityEngine;

public class UnityAdsExample : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Unity Ads is initialized once, when this component starts.
		UnityAdsHelper.Initialize();
	}

}
