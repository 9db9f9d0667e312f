// Stand-in for the leaderboard service the game reports its best score to. Not rebuilt: it prints
// the score it is given.
using System;

public class TopCenter
{
    private static TopCenter instance;

    public static TopCenter GetInstance()
    {
        if (instance == null) instance = new TopCenter();
        return instance;
    }

    public void ReportScore(int score)
    {
        Console.WriteLine("[leaderboard] " + score);
    }
}
