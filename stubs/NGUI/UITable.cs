// Stand-in for NGUI's UITable, written for this project: lays its active children out in a row, spaced by their widths and the padding.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public Vector2 padding = Vector2.zero;

	bool mReposition = true;

	/// <summary>Asks for the layout to run at the end of this frame.</summary>
	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Places the children left to right in hierarchy order, with padding on each side of each.</summary>
	public void Reposition()
	{
		mReposition = false;
		float x = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			UIWidget w = child.GetComponent<UIWidget>();
			float width = w != null ? w.width : 0f;
			child.localPosition = new Vector3(x + padding.x + width * 0.5f, -padding.y, child.localPosition.z);
			x += width + padding.x * 2f;
		}
	}
}
