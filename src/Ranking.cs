using System.Collections.Generic;

/// <summary>
/// Ranking snapshot; currTime always starts at zero when built from server data.
/// </summary>
public class Ranking
{
    public List<OppPlayer> rankList;

    public int time;

    public int currRank;

    public int currTime;

    public Ranking()
    {
    }

    public Ranking(int rank, List<OppPlayer> list, int time)
    {
        currRank = rank;
        rankList = list;
        this.time = time;
        currTime = 0;
    }
}
