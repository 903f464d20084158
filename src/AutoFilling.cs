/*
 * Fills each zero cell of a square color matrix with a weighted random color from 1 to colorCount
 * and returns the same matrix, changed in place. Start hands the work to AverageCounter, which
 * counts the colors already present, collects empty cells in row-major order into the static empty
 * list, and may force difficulty to 5 before filling. Each fill draws from weights built from the
 * current counts and may redraw on a neighbor match. It then adds the color to the counts, so
 * later cells see earlier fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AutoFilling
{
    private int colorCount;

    private int[][] Matrix;

    private static Random r = new Random();
    /// <summary>
    /// Shared by every AutoFilling and cleared only at the end of AverageCounter.Start, so two
    /// fills must not run at the same time.
    /// </summary>
    private static List<MartixIndex> empty = new List<MartixIndex>();

    public AutoFilling(int[][] Matrix, int colorCount)
    {
        this.Matrix = Matrix;
        this.colorCount = colorCount;
    }

    public void Demo(int di)
    {
        int[][] arr2 = new int[7][];

        var filling = new AutoFilling(arr2, 5);
        var outarr = filling.Start(5, 2);
    }

    //整个游戏最核心的部分，用于填补空白色块
    //difficulty是难度系数
    public int[][] Start(int difficulty, int comboNum)
    {
        var averageCounter = new AverageCounter(this);
        return averageCounter.Start(difficulty, comboNum);
    }

    private class MartixIndex
    {
        public int row;//行
        public int col;//列
        public MartixIndex(int row, int col)
        {
            this.row = row;
            this.col = col;
        }
    }

    /// <summary>
    /// One is made per Start call; Init must run first because it sizes counter and sets total.
    /// </summary>
    private class AverageCounter
    {
        public AutoFilling af;
        //原始数据均色平均值
        //每个颜色的总个数应该平均
        public float average;
        //原始数据颜色统计
        public int[] counter;
        //目前为止，各种数据颜色个数统计数组，为均方差做准备的
        public double[] squareAvg;
        //难度
        public int difficulty;
        //方块总数
        public int total;
        //颜色数量
        private int colorCount;
        //原始难度
        private int originalDiff;

        public AverageCounter(AutoFilling af)
        {
            this.af = af;
        }

        //统计矩阵中 已经填满的颜色情况
        public void Init(int p_colorCount, int p_difficulty)
        {
            colorCount = p_colorCount;
            // Uses the row count squared, so the matrix is taken as square; 7 rows give total 49.
            total = af.Matrix.Length * af.Matrix.Length;
            average = total * 1f / colorCount;
            // Slot 0 stands for an empty cell and stays 0; colors 1..colorCount index directly.
            counter = new int[colorCount + 1];
            difficulty = p_difficulty;
            originalDiff = p_difficulty;
        }

        public void AddColor(int color)
        {
            this.counter[color] += 1;
        }

        //根据已填好部分的方块统计，均方差开始
        //计算出现下一个随机颜色的概率
        public void CreateSquareAvg()
        {
            squareAvg = new double[counter.Length];
            for (int i = 1; i < counter.Length; i++)
            {
                squareAvg[i] = counter[i];
            }
        }

        public void AddRecSquare(int color)
        {
            // Keeps counter and squareAvg in step, so the next weight list sees this fill.
            counter[color] += 1;
            squareAvg[color] = counter[color];
        }

        //比较有意思的随机数抽取，按照权重随机取数
        private int xran(List<long> p)
        {
            // Picks an index of p with chance proportional to its weight, skipping index 0.
            long sum = p.Sum();
            long ransec;

            //权重值在不同的难度下，出现极大值，此时powf会超越longMax
            //powf在和超过某个数时候，取模失效
            //解决方案是。权重小的时候，直接使用
            //当权重值太大时，通过一个小的值取模，下次取模后，此时权重相对与小值，结果成为很小，随机到后面
            if (sum < 100000)
            {
                // The draw is 1..100000 and may exceed sum; then no weight drives it below zero
                // and a uniform color is returned. Example: weights [0,1000,1000,10], draw 1500:
                // 1500-1000=500, 500-1000=-500, so color 2.
                ransec = r.Next(100000) + 1;
            }
            else
            {
                long ri = r.Next();
                ransec = ri * ri % sum;
            }

            for (int i = 1; i < p.Count; i++)
            {
                ransec -= p[i];
                if (ransec < 0)
                {
                    return i;
                }
            }
            return r.Next(colorCount) + 1;
        }

        //根据squareAvg数组中的值，使用公式计算出随机时的权重
        public List<long> CreateRanWeight()
        {
            List<long> weight = new List<long>();
            weight.Add(0);
            for (int i = 1; i < squareAvg.Length; i++)
            {
                // With total 49, a color already at 18 cells or more (49/2.8=17.5) gets weight 1,
                // and counts from 12.9 (49/3.8) up are capped at 12.9.
                var d = squareAvg[i];
                //如果颜色个数已经大于 体系总个数的1/2.8
                //该颜色权重降到最低
                if (d >= total / 2.8)
                {
                    weight.Add(1);
                    continue;
                }
                else if (d >= total / 3.8)
                {
                    d = total / 3.8;
                }

                // Below difficulty 5, common colors weigh more; at 5 every color gets 1000.
                // Example at difficulty 3: count 4 gives 4^2*1000=16000, and count 0 gives 0,
                // which is raised to 10 below.
                var c = (Math.Pow(d, 5 - difficulty)) * 1000;
                if (c > 100000000000.0d)
                {
                    c = 100000000000.0d;
                }
                if (c < 10)
                {
                    c = 10;
                }
                weight.Add((long)c);
            }
            return weight;
        }

        //创建随机颜色(最后要去核检查，所有有关随机出颜色的都要调用它)
        //最后两步，第一步创建随机颜色，第二部检查连击
        public int CreateRan(MartixIndex mi)
        {
            var weightlist = CreateRanWeight();
            //权概率随机
            int random = xran(weightlist);

            // Counts neighbor-match hits; at the difficulty-th hit the loop stops and keeps that
            // color, so difficulty 5 allows at most 4 redraws.
            int count = 0;
            //消除连击的随机颜色
            while (DoRanChange(mi, random))
            {
                count++;
                if (count >= this.difficulty)
                {
                    break;
                }
                random = xran(weightlist);
            }

            int colorValue = random;
            AddRecSquare(colorValue);
            return colorValue;
        }

        //特别处理每次随机后，如果发生连消现象，按照一定概率重新随机
        private bool DoRanChange(MartixIndex mi, int random)
        {
            // True with chance difficulty/11 when the color equals a side neighbor; off-edge and
            // still-empty neighbors read as 0, which no drawn color equals.
            int _col = mi.col, _row = mi.row;
            int _length = af.Matrix.Length;
            int left = 0, right = 0, up = 0, bottom = 0;

            if (_col >= 1) left = af.Matrix[_row][_col - 1];
            if (_col <= _length - 2) right = af.Matrix[_row][_col + 1];
            if (_row >= 1) up = af.Matrix[_row - 1][_col];
            if (_row <= _length - 2) bottom = af.Matrix[_row + 1][_col];
            if (random == left || random == right || random == up || random == bottom)
            {
                if (r.Next(11) < difficulty)
                {
                    return true;
                }
            }
            return false;
        }

        public int[][] Start(int difficlty, int comboNum)
        {
            Init(af.colorCount, difficlty);
            //开始统计
            for (int i = 0; i < af.Matrix.Length; i++)
            {
                var _arr = af.Matrix[i];
                for (int j = 0; j < _arr.Length; j++)
                {
                    var color = _arr[j];
                    if (color == 0)
                    {
                        empty.Add(new MartixIndex(i, j));
                        continue;
                    }
                    if (color <= 0 || color >= this.counter.Length)
                    {
                        continue;
                    }
                    this.AddColor(color);
                }
            }
            //计算平均算法需要的 权＊2d矩阵数组
            CreateSquareAvg();

            // Difficulty 5 makes all weights equal. Example: with 49 cells, 24 or more empty cells
            // (49/2 in integer division) trigger it.
            if (empty.Count >= total / 2)
            {
                this.difficulty = 5;
            }
            for (int i = 1; i < squareAvg.Length; i++)
            {
                // With 5 colors, any color with at most 1 cell also forces it.
                if (squareAvg[i] <= colorCount - 4)
                {
                    this.difficulty = 5;
                    break;
                }
            }
            // && binds before ||: fewer than 5 empties with comboNum over 50, or comboNum of 250
            // or more.
            if (empty.Count < 5 && comboNum > 50 || comboNum >= 250)
            {
                difficulty = 5;
            }

            //开始填充，并且显示
            foreach (var mi in empty)
            {
                // Row-major order means the left and upper neighbors are already filled, while the
                // right and lower ones may still be 0.
                DoWrite(mi);
            }
            originalDiff = this.difficulty;
            empty.Clear();
            return af.Matrix;
        }

        public void DoWrite(MartixIndex mi)
        {
            int colorValue = CreateRan(mi);
            af.Matrix[mi.row][mi.col] = colorValue;
        }
    }
}
