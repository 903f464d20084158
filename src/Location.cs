/*
 * Holds a grid position and its colour; Init reads a cell from a square matrix indexed [col][row].
 */
using UnityEngine;

public class Location
{
    public int row;
    public int col;
    public int color;

    public Location(int row, int col, int color)
    {
        this.row = row;
        this.col = col;
        this.color = color;
    }

    public Location()
    { }

    public static Location Init(int col,int row,int N,int[][] Matrix)
    {
        Location l = new Location();
        if (col >= 0 && col < N && row >= 0 && row < N)
        {
            l.col=col;
            l.row=row;
            l.color=Matrix[col][row];
            return l;
        }
        // Out-of-range cells come back as (-1,-1) with colour 0, e.g. N=7 and row 7.
        l.col = -1;
        l.row = -1;
        l.color = 0;
        return l;
    }
}
