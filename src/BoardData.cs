/*
 * Holds three jagged int grids for the ice-cube, iron-block and chain layers of a board. The
 * constructor takes them in the order ice, iron, chain.
 */
using UnityEngine;

public class BoardData
{
	public int[][] iceCubeData;
	public int[][] chainData;
	public int[][] ironBlockData;

	public BoardData (int[][] iceCubeData, 
	                  int[][] ironBlockData, 
	                  int[][] chainData)
	{
		this.iceCubeData = iceCubeData;
		this.ironBlockData = ironBlockData;
		this.chainData = chainData;
	}
}
