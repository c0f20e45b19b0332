/*
 * Runs one console pass over the GSP SDK and prints each call's return value. The app id and
 * secret are put on the shared manager first and then passed to initialize, and checkIn follows
 * before any leaderboard or social call. Objects come back through out parameters and feed the
 * next step: the leaderboard from getLeaderboard serves getRankedScores, and the player found by
 * name supplies the id that follow takes.
 */
using System;
using GSP;
using GSP.Base;
using GSP.Leaderboard;
using GSP.Social;

// The GSP SDK's public calls against the native GSPJsonBinder stand-in: initialize, check in,
// report two scores and read the ranked scores back, follow a player and read the count.
public static class Program
{
    public static void Main()
    {
        GSPSDKManager manager = GSPSDKManager.Instance;
        manager.appId = "example-app";
        manager.appSecret = "example-secret";

        Console.WriteLine("initialize: " + GSPSession.initialize(manager.appId, manager.appSecret));
        Console.WriteLine("checkIn: " + GSPSession.checkIn());

        // Both scores go to the same board id that getLeaderboard reads back below.
        Console.WriteLine("reportScore 1200: " + GSPLeaderboard.reportScore("stage_clear", 1200));
        Console.WriteLine("reportScore 3400: " + GSPLeaderboard.reportScore("stage_clear", 3400));

        GSPLeaderboard leaderboard;
        Console.WriteLine("getLeaderboard: " + GSPLeaderboard.getLeaderboard("stage_clear",
            GSPLeaderboard.GSPLeaderboardTimeScope.GSP_LEADERBOARD_TIME_SCOPE_ALLTIME,
            GSPLeaderboard.GSP_LEADERBOARD_PLAYER_SCOPE_ALL, out leaderboard));
        GSPScore[] scores;
        Console.WriteLine("getRankedScores: " + leaderboard.getRankedScores(1, 10, out scores));
        foreach (GSPScore score in scores)
            Console.WriteLine("  rank " + score.rank + ": " + score.value + " by " + score.player.name);

        GSPPlayer player;
        Console.WriteLine("getPlayerWithName Boris: " + GSPPlayer.getPlayerWithName("Boris", out player));
        Console.WriteLine("follow " + player.name + " (" + player.id + "): " + GSPFollowership.follow(player.id));
        int count;
        Console.WriteLine("getFolloweeCount: " + GSPFollowership.getFolloweeCount(out count) + ", count " + count);
    }
}
