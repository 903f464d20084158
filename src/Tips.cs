/*
 * Plain data for one tip text with its id.
 */
using System;

public class Tips
{
	public int id;

	public String tip;
}
