/*
 * Makes a sprite act as a button through a 2D trigger collider and Unity's mouse messages. Init,
 * run from Start or on first use, replaces any existing collider with a box or circle built from
 * size and pos, or keeps it for shape none. A press starts only if the GameAction for actionType
 * is allowed, and it fires onDown. The release, click or exit that follows fires onUp, onPress
 * plus onUp, or onExit, and clears the press. SetInteractable toggles the collider and dims child
 * sprites.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpriteButton : MonoBehaviour 
{	
	public enum ColliderShape
	{
		box,
		circle,
		none
	}

	public ColliderShape shape;

	public Vector2 size;
	public Vector2 pos;

	Collider2D col;

	public UnityEvent onDown;
	public UnityEvent onUp;
	public UnityEvent onPress;
	public UnityEvent onExit;

	public GameAction.Type actionType;

	GameAction action;

	bool pressed = false;

	public AudioClip sfx;

	public bool animate = false;

	private bool inited = false;

	private Vector3 touchStartPos;

	void Awake()
	{
		action = new GameAction(actionType);
	}

	void Start()
	{
		if(!inited)
		{
			Init();
		}
	}

	public void Init()
	{
		if(inited)
			return;

		col = GetComponent<Collider2D>();

		// Box uses size as its extent, circle uses only size.x as radius, and both take pos as
		// offset.
		if(shape == ColliderShape.box)
		{
			if(col != null)
				Destroy(col);

			col = gameObject.AddComponent<BoxCollider2D>();
			((col) as BoxCollider2D).size = size;
			((col) as BoxCollider2D).offset = pos;
			col.isTrigger = true;
		}

		if(shape == ColliderShape.circle)
		{
			if(col != null)
				Destroy(col);

			col = gameObject.AddComponent<CircleCollider2D>();
			((col) as CircleCollider2D).radius = size.x;
			((col) as CircleCollider2D).offset = pos;
			col.isTrigger = true;
		}

		if(col != null)
		{
			col.enabled = false;
			col.enabled = true;
		}

		inited = true;
	}

	public void SetActionType(GameAction.Type type)
	{
		actionType = type;
		action = new GameAction(actionType);
	}

	void OnMouseDown()
	{
		touchStartPos = Input.mousePosition;

		// A refused press leaves pressed false, so the following up, click and exit handlers
		// return early.
		if(!action.Allowed())
		{
			Debug.Log("Action " + actionType + " is forbiden");

			return;
		}
		
		if (sfx != null)
		{
			AudioPlayer.Instance().Play(sfx, false);
		}

		if(animate)
			transform.localScale = 1.2f*Vector3.one;

		pressed = true;

		if(onDown != null)
			onDown.Invoke();
	}

	void OnMouseUp()
	{
		if(!pressed)
			return;

		if (onUp != null)
			onUp.Invoke();

		if(animate)
			transform.localScale = 1.0f*Vector3.one;
		
		pressed = false;
	}

	void OnMouseUpAsButton()
	{
		if(!pressed)
			return;

		//If our finger has been moved, it's probably a Scroll View movement

		if((touchStartPos - Input.mousePosition).magnitude > Screen.height/20f)
			return;

		// Reached only when the pointer moved at most a twentieth of screen height, 54 pixels on a
		// 1080-pixel-high screen; onUp follows onPress.
		if(onPress != null)
			onPress.Invoke();

		if (onUp != null)
			onUp.Invoke();

		if(animate)
			transform.localScale = 1.0f*Vector3.one;

		pressed = false;
	}

	void OnMouseExit()
	{
		if(!pressed)
			return;

		if(onExit != null)
			onExit.Invoke();

		if(animate)
			transform.localScale = 1.0f*Vector3.one;

		pressed = false;
	}

	public void Scale(float scale)
	{
		transform.localScale = new Vector3(scale, scale, scale);
	}

	void OnEnable()
	{
		// Clears a press left over from before the button was disabled and resets the scale,
		// without sending onUp.
		pressed = false;

		if(animate)
			transform.localScale = 1.0f*Vector3.one;

		if(col != null)
			col.enabled = true;
	}

	void OnDisable()
	{
		if(col != null)
			col.enabled = false;
	}
	
	void OnDestroy()
	{
		if(col != null)
			Destroy(col);
	}

	public void SetInteractable(bool b)
	{
		if(!inited)
		{
			Init();
		}

		// Interactable buttons get alpha 1 on every child sprite and an enabled collider; others
		// get alpha 0.4 and a disabled collider, so they stop receiving mouse events.
		if(b)
		{
			col.enabled = true;

			SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();

			for(int i = 0; i<srs.Length; ++i)
			{
				Color c = srs[i].color;
				c.a = 1;
				srs[i].color = c;
			}
		}
		else
		{
			col.enabled = false;

			SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();

			for(int i = 0; i<srs.Length; ++i)
			{
				Color c = srs[i].color;
				c.a = 0.4f;
				srs[i].color = c;
			}
		}
	}

	public bool IsInteractable()
	{
		if(!inited)
		{
			Init();
		}

		// The result is the collider's enabled flag, which OnDisable also clears.
		return col.enabled;
	}
}
