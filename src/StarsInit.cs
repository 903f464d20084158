using UnityEngine;

public class StarsInit
{

    /// <summary>
    /// Filling goes in L-shaped shells: shell k writes row k for columns 0..k-1, then column k for
    /// rows 0..k-1, then the corner (k,k), so both left and upper neighbours always exist before a
    /// cell is written.
    /// </summary>
    private int ballCounts = 7;
    private int kindOfBall = 5;
    /// <summary>
    /// Jagged grid indexed [x][y], with colours running 1..kindOfBall; 0 marks a neighbour beyond
    /// the edge.
    /// </summary>
    private int[][] ballArr;
    /// <summary>
    /// colEndsInPair[x] is true when the last cell written in line x repeated its predecessor, so a
    /// third equal colour in that line must be refused.
    /// </summary>
    private bool[] colEndsInPair;
    /// <summary>
    /// rowEndsInPair[y] is the same flag along the other axis.
    /// </summary>
    private bool[] rowEndsInPair;

    public StarsInit(int count,int kind)
    {
        ballCounts = count;
        kindOfBall = kind;
        ballArr = new int[ballCounts][];
        colEndsInPair = new bool[ballCounts];
        rowEndsInPair = new bool[ballCounts];
    }

    public int[][] GetResult()
    {
        for (int i = 0; i < ballCounts; i++)
        {
            ballArr[i] = new int[ballCounts];
        }

        //设置第1颗
        ballArr[0][0] = Random.Range(1, (this.kindOfBall+1));

        for (int i = 1; i < ballCounts; i++)
        {
            this.DoWrite(i);
        }
        return ballArr;
    }

    private void DoWrite(int k)
    {
        for (int i = 0; i < k; i++)
        {
            this.RandomWrite(k, i);
        }
        for (int i = 0; i < k; i++)
        {
            this.RandomWrite(i, k);
        }
        this.RandomWrite(k, k);
    }

    private void RandomWrite(int x, int y)
    {
        int lastInCol = y == 0 ? 0 : ballArr[x][y-1];
        int lastInRow = x == 0 ? 0 : ballArr[x-1][y];

        bool colPair = colEndsInPair[x];
        bool rowPair = rowEndsInPair[y];
        int ran = CreateRan();
        // Each shift moves to a new colour, so this ends after at most kindOfBall steps, provided
        // kindOfBall is at least 2 or 3, since up to two colours can be barred.
        while ((colPair && (ran == lastInCol)) || (rowPair && (ran == lastInRow)))
        {
            //如果上次出现，并且和本列的
            ran = this.ShiftRan(ran);
        }
        ballArr[x][y] = ran;
        colEndsInPair[x] = (ran == lastInCol);
        rowEndsInPair[y] = (ran == lastInRow);
    }

    private int CreateRan()
    {
        return Random.Range(1, this.kindOfBall+1);
    }

    private int ShiftRan(int ran)
    {
        if (ran < this.kindOfBall)
        {
            return ran + 1;
        }
        return 1;
    }
}
