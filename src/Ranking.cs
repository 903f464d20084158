using System.Collections.Generic;

/// <summary>
/// Ranking snapshot; currTime, the seconds left before the next refresh, starts at the full time when built from
/// server data.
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
        currTime = time;
    }
}
