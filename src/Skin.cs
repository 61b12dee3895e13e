/*
 * Applies a skin dress: after lazy Init it takes its stored position and rotation, optionally
 * plays clouds at its position, sets the duck's skin sprite and reports applySkin.
 */
using UnityEngine;

public class Skin : Dress 
{

	//this will be in Inspector
	public Sprite skin;
	public Color color;
	
	public override void Apply (bool clouds)
	{
		if(!inited)
		{
			Init();
		}

		transform.localPosition = position;
		transform.localRotation = Quaternion.Euler(rotation);
		onDuck = true;
		
		if(clouds)
			GameController.Instance().CloudsBody(transform.position);

		Duck.Instance().ApplySkin(skin);
		GameAction.TriggerAction(GameAction.Type.applySkin, this);
	}
}
