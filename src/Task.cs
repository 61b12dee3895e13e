using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Task : MonoBehaviour 
{
	public UnityEvent onTaskComplete;

	public string taskName;

	//dresses needed to complete the task
	public List<Dress> dresses;

	//target states
	public Sprite[] target;

	public Sprite diaryTaskIcon;

	//reward image
	public Sprite reward;

	public int pixelization = 51;
	public bool launched = false;
	public bool opened = false;

	public string key1;
	public string key2;
}
