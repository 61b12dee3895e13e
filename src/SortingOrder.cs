/*
 * Stores a renderer, sorting layer name and order as inspector fields.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortingOrder : MonoBehaviour
{
	public Renderer rend;
	public string layer;
	public int order;

	void Start () 
	{
	
	}
	
	void Update ()
	{

	}
}
