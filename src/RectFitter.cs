/*
 * Every frame, including in the editor, sets the layout element's preferred width to the content
 * width plus add; content 200 wide with add 20 gives 220.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class RectFitter : MonoBehaviour 
{
	public LayoutElement rect;
	public RectTransform content;
	public float add;

	void Update()
	{
		Refresh();
	}

	public void Refresh()
	{
		if (rect == null || content == null)
		{
			return;
		}
		rect.preferredWidth = content.rect.width + add;
	}
}
