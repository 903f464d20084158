using UnityEngine;

using LitJson;

/// <summary>
/// Starting grid of colour ids for a board, stored as data[row][col].
/// </summary>
public class StarsData
{
	public int[][] data;
	public int col = 7;
	public int row = 7;
	public int rankId = 5;
	
	public StarsData(int c = 7, int r = 7, int rId = 5, int[][] data = null)
	{
		col = c;
		row = r;
		rankId = rId;
		this.data = data;
		if(data == null){
			// Builds a layout when none is passed in; the generator makes a square, so it is given
			// the larger of the column and row counts.
			StarsInitAdvance init = new StarsInitAdvance(System.Math.Max(c, r), rId);
			this.data = init.GetResult();
		}
	}
	
	public void Refresh(int rId)
	{
		StarsInitAdvance init = new StarsInitAdvance(System.Math.Max(col, row), rId);
		this.data = init.GetResult();
	}
	
	// ★ 开发时直接开启
	public void PerfectOpen()
	{
		int id = 0;
		int[][] data = new int[row][];
		for(int i=0; i<row; ++i)
		{
			data[i] = new int[col];
		}
		
		for(int i=0; i<row; ++i)
		{
			for(int j=0; j<col; ++j)
			{
				id ++;
				// Alternates 1 and 2 in reading order, e.g. 2,1,2,1 along a row.
				data[i][j] = id%2 + 1;
			}
		}
		this.data = data;
	}
}
