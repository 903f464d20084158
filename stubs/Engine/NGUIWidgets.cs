// Stand-in for the NGUI plug-in's widgets (UIWidget, UISprite, UILabel, UITexture, UIPanel, UITextList):
// they keep the state the game sets and reads back; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>Bottom-left, top-left, top-right, bottom-right, around the widget's centre.</summary>
	public Vector3[] localCorners { get { return Corners(0, 0, width, height); } }

	/// <summary>Bottom-left, top-left, top-right, bottom-right of the w x h rectangle centred on (x, y).</summary>
	internal static Vector3[] Corners(float x, float y, float w, float h)
	{
		float x0 = x - w * 0.5f, x1 = x + w * 0.5f, y0 = y - h * 0.5f, y1 = y + h * 0.5f;
		return new Vector3[] { new Vector3(x0, y0, 0), new Vector3(x0, y1, 0), new Vector3(x1, y1, 0), new Vector3(x1, y0, 0) };
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public delegate void OnClippingMoved(UIPanel panel);

	public float alpha = 1f;
	/// <summary>Clip centre (x, y) and size (z, w).</summary>
	public Vector4 clipRange;
	public OnClippingMoved onClipMove;

	/// <summary>The clip height, or the screen's when the panel does not clip.</summary>
	public float height { get { return clipRange.w > 0 ? clipRange.w : Screen.height; } }
	float width { get { return clipRange.z > 0 ? clipRange.z : Screen.width; } }

	/// <summary>Bottom-left, top-left, top-right, bottom-right of the clip area, in world space.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = UIWidget.Corners(clipRange.x, clipRange.y, width, height);
			for (int i = 0; i < corners.Length; i++) corners[i] = transform.TransformPoint(corners[i]);
			return corners;
		}
	}
}

/// <summary>A scrolling text box: keeps its paragraphs.</summary>
public class UITextList : MonoBehaviour
{
	List<string> paragraphs = new List<string>();

	public void Add(string text) { paragraphs.Add(text); }
}
