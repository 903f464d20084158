using UnityEngine;

/// <summary>
/// The content node of a wrapped scroll list; the views reach its child items through its transform.
/// </summary>
public class MyWrapContent : MonoBehaviour
{
}
