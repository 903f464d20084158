/*
 * Builds an N×N grid of colours 1..K with no three equal neighbours in a line, then forces each
 * locked cell to its given colour and recolours unlocked cells until no triple passes through it.
 * The constructor does all the work: Start fills the grid with DoWrite and RandomWrite, then runs
 * DoChange for each lock. DoChange scans windows with CheckChange and recolours cells through
 * DoRanChange. GetResult just returns the array.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarsInitAdvance
{

    private int N = 7;
    private int K = 5;
    private int[][] rectangleArr;
    /// <summary>
    /// colEndsInPair[x] is true when the last cell written in rectangleArr[x] equalled its
    /// predecessor there; rowEndsInPair[y] is the same for index y across the arrays.
    /// </summary>
    private bool[] colEndsInPair;
    private bool[] rowEndsInPair;
    private List<Location> lockList;

    /// <summary>
    /// A null lockList becomes empty, so only random generation runs; locked entries must lie
    /// inside 0..N-1 because DoChange writes them directly.
    /// </summary>
    public StarsInitAdvance(int n = 7, int k = 5, List<Location> lockList = null)
    {
        this.N = n;
        this.K = k;
        this.rectangleArr = new int[N][];
        this.colEndsInPair = new bool[N];
        this.rowEndsInPair = new bool[N];
        this.lockList = lockList;
        
        if (this.lockList == null)
        {
            this.lockList = new List<Location>();
        }

        this.Start(this.lockList);
    }

    public int[][] GetResult()
    {
        return this.rectangleArr;
    }

    private void DoChange(Location yourLocation)
    {
        this.rectangleArr[yourLocation.col][yourLocation.row] = yourLocation.color;

        // Windows hold five cells, two either side of the lock; off-grid cells get colour 0, which
        // matches no colour, so they never complete a triple.
        Location[] ls = new Location[5];

        //纵向
        int firstRow = yourLocation.row - 2;
        for (int i = 0; i < 5; i++)
        {
            int current = firstRow + (i);
            ls[i] = Location.Init(yourLocation.col, current, this.N, this.rectangleArr);
        }
        Location toChange = this.CheckChange(ls);
        // Repeats until the window has no changeable triple; DoRanChange also updates the window's
        // Location object, so the next check sees the new colour.
        while (toChange != null)
        {
            this.DoRanChange(toChange);
            toChange = this.CheckChange(ls);
        }

        //横向
        int firstCol = yourLocation.col - 2;
        for (int i = 0; i < 5; i++)
        {
            int current = firstCol + (i);
            ls[i] = Location.Init(current, yourLocation.row, this.N, this.rectangleArr);
        }
        toChange = this.CheckChange(ls);
        while (toChange != null)
        {
            this.DoRanChange(toChange);
            toChange = this.CheckChange(ls);
        }
    }

    private Location ChangeOne(Location p1, Location p2, Location p3)
    {
        // Tries the middle cell first, then the first, then the third; if all three are locked or
        // off-grid it returns null.
        if (!this.canNotChange(p2))
        {
            return p2;
        }
        else if (!this.canNotChange(p1))
        {
            return p1;
        }
        else if (!this.canNotChange(p3))
        {
            return p3;
        }
        return null;
    }


    /// <summary>
    /// 检查五个位置中的三连
    /// </summary>
    private Location CheckChange(Location[] ls)
    {
        // Triples 0-2, 1-3 and 2-4 are tried in order; one with no changeable cell falls through
        // to the next.
        bool b = (ls[0].color == ls[1].color) && (ls[1].color == ls[2].color);
        if (b)
        {
            Location c = this.ChangeOne(ls[0], ls[1], ls[2]);
            if (c!=null)
            {
                return c;
            }
        }
        b = (ls[1].color == ls[2].color) && (ls[2].color == ls[3].color);
        if (b)
        {
            Location c = this.ChangeOne(ls[1], ls[2], ls[3]);
            if (c!=null)
            {
                return c;
            }
        }
        b = (ls[2].color == ls[3].color) && (ls[3].color == ls[4].color);
        if (b)
        {
            Location c = this.ChangeOne(ls[2], ls[3], ls[4]);
            if (c!=null)
            {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// 能不能换
    /// </summary>
    private bool canNotChange(Location yourLocation)
    {
        //越界的位置不能换
        if (yourLocation.row == -1 || yourLocation.col == -1)
        {
            return true;
        }

        //如果在Lock中
        foreach (Location l in this.lockList)
        {
            if (l.row == yourLocation.row && yourLocation.col == l.col)
            {
                return true;
            }
        }
        return false;
    }

    private void DoRanChange(Location yourLocation)
    {
        int col = yourLocation.col;
        int row = yourLocation.row;
        int left = 0;
        int right = 0;
        int up = 0;
        int down = 0;
        if (row >= 1)
        {
            left = this.rectangleArr[col][row - 1];
        }
        if (row <= this.N - 2)
        {
            right = this.rectangleArr[col][row + 1];
        }
        if (col >= 1)
        {
            up = this.rectangleArr[col - 1][row];
        }
        if (col <= this.N - 2)
        {
            down = this.rectangleArr[col + 1][row];
        }
        int c = this.rectangleArr[col][row];
        // Off-grid neighbours stay 0 and never match. The colour steps through 1..K until it
        // differs from all four, giving up after K+1 shifts; e.g. K=5, colour 3 beside 3 and 4
        // becomes 5.
        int shiftCount = 0;
        //防止死循环
        while (c == left || c == right || c == up || c == down)
        {
            c = this.ShiftRan(c);
            shiftCount++;
            if (shiftCount > K)
            {
                break;
            }
        }
        this.rectangleArr[col][row] = c;//注意这里需要自身改变
        yourLocation.color = c;//改变location的color
    }

    /// <summary>
    /// 输出矩阵
    /// </summary>
    private void Show()
    {
        for (int i = 0; i < this.N; i++)
        {
            for (int j = 0; j < this.N; j++)
            {
                System.Console.Write(this.rectangleArr[i][j] + " ");
            }
            System.Console.WriteLine(string.Empty);
        }
    }

    private void Start(List<Location> lockList)
    {
        for (int i = 0; i < this.N; i++)
        {
            this.rectangleArr[i] = new int[this.N];
        }

        //设置第一颗
        this.rectangleArr[0][0] = this.CreateRan();

        //开始遍历整个矩阵
        for (int i = 1; i < this.N; i++)
        {
            this.DoWrite(i);
        }

        foreach (Location l in lockList)
        {
            this.DoChange(l);
        }

    }

    private void DoWrite(int k)
    {
        // Pass k fills [k][0..k-1], then [0..k-1][k], then [k][k], so both predecessors [x][y-1]
        // and [x-1][y] are written before each cell.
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
        //判断是否可出现和在横、列中是否出现过
        int lastInCol = 0;
        // At the start of a line the predecessor is 0, which never equals a colour, so the pair
        // flag resets to false.
        if (y != 0)
        {
            lastInCol = this.rectangleArr[x][y - 1];
        }
        int lastInRow = 0;
        if (x != 0)
        {
            lastInRow = this.rectangleArr[x - 1][y];
        }
        bool colPair = this.colEndsInPair[x];
        bool rowPair = this.rowEndsInPair[y];
        int ran = this.CreateRan();
        // If the line already ends in a pair, that colour is skipped by cycling upward: K=5, cells
        // 3,3 and a draw of 3 give 4; a banned 5 wraps to 1.
        while ((colPair && (ran == lastInCol)) || (rowPair && (ran == lastInRow)))
        {
            //如果上次出现，并且和本列的
            ran = this.ShiftRan(ran);
        }
        this.rectangleArr[x][y] = ran;
        this.colEndsInPair[x] = (ran == lastInCol);
        this.rowEndsInPair[y] = (ran == lastInRow);
    }

    private int CreateRan()
    {
        return Random.Range(1, this.K+1);
    }

    private int ShiftRan(int ran)
    {
        if (ran < this.K)
        {
            return ran + 1;
        }
        return 1;
    }
}
