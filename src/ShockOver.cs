/*
 * Holds a shock-over effect together with a score value.
 */
using UnityEngine;
using Spine;

public class ShockOver 
{
	public OnShockOverEffect effect;
	public int score;
}
