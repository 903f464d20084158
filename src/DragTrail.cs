/*
 * Draws a line from where an object starts being dragged to where it is now. Start creates the
 * hidden line as a child, OnDragBegin shows it, and Update stretches its end while it is visible.
 */
using UnityEngine;

public class DragTrail : MonoBehaviour
{
	public LineRenderer lineRendererPrefab;
	
	private LineRenderer lineRenderer;

	void Start()
	{
		lineRenderer = Instantiate(lineRendererPrefab, transform.position, transform.rotation) as LineRenderer;
		lineRenderer.transform.parent = transform;
		lineRenderer.enabled = false;
	}
	
	void OnDragBegin()
	{
		lineRenderer.enabled = true;
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, transform.position);
		lineRenderer.SetWidth(0.01f, transform.localScale.x);
	}

	void OnDragEnd()
	{
		lineRenderer.enabled = false;
	}
	
	void Update()
	{
		if (lineRenderer.enabled)
		{
			lineRenderer.SetPosition(1, transform.position);
		}
	}
}
