/*
 * Plain holder for a toast's title and content text.
 */
using UnityEngine;

public class ToastTaskModel {
	public string content;
	public string title;
}
