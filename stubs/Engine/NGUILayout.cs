// Stand-in for the NGUI plug-in's layout pieces (UIGrid, UIScrollView, UIDragScrollView, UICenterOnChild):
// the grid lays out its active children in cells; the scroll view keeps its scroll bar and drag handler.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	const float cellWidth = 200f;
	const float cellHeight = 200f;

	protected void Start() { Reposition(); }

	/// <summary>Places the active children, in order, on one line one cell apart (x to the right, y downwards).</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(i * cellWidth, 0, z)
				: new Vector3(0, -i * cellHeight, z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public UIProgressBar verticalScrollBar;
	/// <summary>Called when a drag of the content ends.</summary>
	public OnDragNotification onDragFinished;

	/// <summary>Back to the top: the scroll bar goes to 0.</summary>
	public void ResetPosition()
	{
		if (verticalScrollBar != null) verticalScrollBar.value = 0;
	}

	// The content's place is not modelled (nothing is drawn or clipped), so following the bar moves nothing.
	public void OnScrollBar() { }
	public void UpdatePosition() { }
}

/// <summary>Forwards drags to a scroll view (no drags without input).</summary>
public class UIDragScrollView : MonoBehaviour
{
}

/// <summary>Centres a scroll view on its nearest child (no drags without input).</summary>
public class UICenterOnChild : MonoBehaviour
{
}
