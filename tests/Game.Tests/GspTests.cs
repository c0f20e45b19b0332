/*
 * Exercises the GSP client API against the native binder, whose state lasts for the whole process.
 * xUnit builds a new GspTests for every fact, so the constructor initializes the session before
 * each test. A test that uninitializes therefore leaves a working session for the next one. Other
 * data stays between tests, such as used coupons, scores and follows. For that reason tests use
 * GUID-suffixed codes or undo their own changes instead of expecting an empty store. The last test
 * pumps EngineLoop.Frame itself until an asynchronous result arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GSP;
using GSP.Base;
using GSP.Item;
using GSP.Leaderboard;
using GSP.Social;
using UnityEngine;
using Xunit;

// The native GSPJsonBinder stand-in keeps one state for the process, so these tests run in one
// collection, alone (the async test also runs the engine's frames).
[CollectionDefinition("GSP", DisableParallelization = true)]
public class GspCollection { }

/// <summary>
/// Joining the GSP collection keeps these facts from running while any other test in that
/// collection touches the same native state.
/// </summary>
[Collection("GSP")]
public class GspTests
{
    private const string AppId = "test-app";

    public GspTests()
    {
        // The manager's credentials are set as well as the session's, and initialize must succeed,
        // or every fact fails here before its own steps.
        GSPSDKManager.Instance.appId = AppId;
        GSPSDKManager.Instance.appSecret = "test-secret";
        Assert.True(GSPSession.initialize(AppId, "test-secret").isSuccess());
    }

    [Fact]
    public void SessionChecksInGivesATokenAndUninitializes()
    {
        Assert.True(GSPSession.checkIn().isSuccess());
        // Only the prefix is fixed, "token-test-app-", so the check stops there.
        Assert.StartsWith("token-" + AppId + "-", GSPSession.getAuthToken());
        Assert.True(GSPSession.uninitialize().isSuccess());
    }

    [Fact]
    public void AFailedNativeCallIsAnInternalError()
    {
        // The stand-in serves nothing but initialize while the session is uninitialized: the
        // native call answers handle 0.
        GSPSession.uninitialize();
        // With the session uninitialized this call reaches the native request, gets handle 0 and
        // turns it into an internal error rather than throwing.
        GSPResult result = GSPSession.checkIn();
        Assert.Equal(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, result.code);
        Assert.Contains("internal_synchronousRequest failure", result.description);
        // A failed check-in leaves no token behind.
        Assert.Null(GSPSession.getAuthToken());
    }

    [Fact]
    public void LocalPlayerSetsPublicAndPrivateCustomProperties()
    {
        GSPLocalPlayer me;
        Assert.True(GSPLocalPlayer.getLocalPlayer(out me).isSuccess());
        Assert.True(me.hasPlayed);
        Assert.True(me.setCustomProperty("class", "knight").isSuccess());
        // The third argument marks memo as private; class is stored as public.
        Assert.True(me.setCustomProperty("memo", "secret", true).isSuccess());

        // The local player is fetched again so the asserts read what the service stored.
        GSPLocalPlayer.getLocalPlayer(out me);
        Assert.Equal("knight", me.getCustomProperty("class"));
        Assert.Equal("secret", me.getCustomProperty("memo"));
        GSPPlayer seen;
        // Seen as another player through getPlayer, the public property is visible and the private
        // one comes back as an empty string, not null.
        GSPPlayer.getPlayer(me.id, out seen);
        Assert.Equal("knight", seen.getCustomProperty("class"));
        Assert.Equal("", seen.getCustomProperty("memo"));
    }

    [Fact]
    public void PlayersAreFoundByIdIdsAndName()
    {
        GSPPlayer ariel, byId;
        // The lookup by name gives the id, and the id lookup must lead back to the same name.
        Assert.True(GSPPlayer.getPlayerWithName("Ariel", out ariel).isSuccess());
        Assert.True(GSPPlayer.getPlayer(ariel.id, out byId).isSuccess());
        Assert.Equal("Ariel", byId.name);

        Dictionary<string, GSPPlayer> players;
        // A batch lookup skips the unknown id and still succeeds, so only the known id appears as
        // a key.
        Assert.True(GSPPlayer.getPlayers(new[] { ariel.id, "no-such-id" }, out players).isSuccess());
        Assert.Equal(new[] { ariel.id }, players.Keys.ToArray());
        // A single lookup of the same unknown id is refused instead.
        Assert.Equal(GSPResultCode.GSP_RESULT_INVALID_ARGUMENT, GSPPlayer.getPlayer("no-such-id", out byId).code);
    }

    [Fact]
    public void NoticesComeWithTheirCloseAction()
    {
        GSPNotice[] notices;
        Assert.True(GSPNotice.getNotices(out notices).isSuccess());
        // The two notices come in a fixed order, so their close actions are checked by index.
        Assert.Equal(2, notices.Length);
        Assert.Equal(GSPNotice.GSPNoticeAction.GSP_NOTICE_ACTION_NONE, notices[0].actionOnClose);
        Assert.Equal(GSPNotice.GSPNoticeAction.GSP_NOTICE_ACTION_TERMINATE, notices[1].actionOnClose);
        Assert.False(string.IsNullOrEmpty(notices[0].message));
    }

    [Fact]
    public void PredefinedLogsAreReported()
    {
        var log = new GSPLogPredefined50();
        // Indices 1 and 50 are the two ends of the accepted range.
        Assert.True(log.set(1, "stage 1 cleared").isSuccess());
        Assert.True(log.set(50, "gold 120").isSuccess());
        Assert.True(log.report().isSuccess());
    }

    [Fact]
    public void PredefinedLogsRejectAnIndexOutOfRangeAndAnEmptyReport()
    {
        var log = new GSPLogPredefined50();
        // 0 and 51 lie just outside the range 1..50.
        Assert.Equal(GSPResultCode.GSP_RESULT_INVALID_ARGUMENT, log.set(0, "x").code);
        Assert.Equal(GSPResultCode.GSP_RESULT_INVALID_ARGUMENT, log.set(51, "x").code);
        // A report with nothing set fails and carries this description.
        Assert.Equal("no logs to report", log.report().description);
    }

    [Fact]
    public void ACouponGivesOneItemOnce()
    {
        // A fresh code on every run is needed because a used code stays used for the life of the
        // process.
        string code = "WELCOME-" + Guid.NewGuid().ToString("N");
        GSPDeliveredItem item;
        Assert.True(GSPCoupon.use(code, out item).isSuccess());
        Assert.Equal(code, item.code);
        Assert.Equal(1, item.quantity);
        Assert.Equal(GSPDeliveredItem.GSP_SENDER_TYPE_COUPON, item.senderType);
        // The second use of the same code is an invalid argument and gives no item.
        Assert.Equal(GSPResultCode.GSP_RESULT_INVALID_ARGUMENT, GSPCoupon.use(code, out item).code);
    }

    [Fact]
    public void DeliveredItemsAreListedRequestedAndConfirmed()
    {
        GSPDeliveredItem used;
        // The coupon creates a delivered item with a known id to look for.
        GSPCoupon.use("GIFT-" + Guid.NewGuid().ToString("N"), out used);

        GSPDeliveredItem[] items;
        Assert.True(GSPDeliveredItem.getItems(out items).isSuccess());
        GSPDeliveredItem item = items.Single(i => i.id == used.id);
        // Request comes before confirm; once confirmed, the item leaves the list checked below.
        Assert.True(item.request().isSuccess());
        Assert.True(item.confirm().isSuccess());

        GSPDeliveredItem.getItems(out items);
        Assert.DoesNotContain(items, i => i.id == used.id);
    }

    [Fact]
    public void ReportedScoresAreRanked()
    {
        // A fresh score code keeps scores from earlier runs off this board.
        string scoreCode = "stage-" + Guid.NewGuid().ToString("N");
        Assert.True(GSPLeaderboard.reportScore(scoreCode, 120).isSuccess());
        Assert.True(GSPLeaderboard.reportScore(scoreCode, 450).isSuccess());

        GSPLeaderboard leaderboard;
        Assert.True(GSPLeaderboard.getLeaderboard(scoreCode, GSPLeaderboard.GSPLeaderboardTimeScope.GSP_LEADERBOARD_TIME_SCOPE_ALLTIME,
            GSPLeaderboard.GSP_LEADERBOARD_PLAYER_SCOPE_ALL, out leaderboard).isSuccess());
        Assert.Equal(GSPLeaderboard.GSPLeaderboardTimeScope.GSP_LEADERBOARD_TIME_SCOPE_ALLTIME, leaderboard.timeScope);

        GSPScore[] scores;
        Assert.True(leaderboard.getRankedScores(1, 10, out scores).isSuccess());
        // Both reports stay as separate entries, ranked from high to low: 450 is rank 1 and 120 is
        // rank 2.
        Assert.Equal(new[] { 1, 2 }, scores.Select(s => s.rank).ToArray());
        Assert.Equal(new[] { 450L, 120L }, scores.Select(s => s.value).ToArray());
        Assert.Equal("LocalPlayer", scores[0].player.name);

        GSPScore mine;
        int size;
        Assert.True(leaderboard.getLocalPlayerScore(out mine, out size).isSuccess());
        Assert.Equal(450L, mine.value);
        // The local player's score is the best one, 450, and size counts both entries on the
        // board.
        Assert.Equal(2, size);
    }

    [Fact]
    public void FollowedPlayersAreCountedAndListed()
    {
        GSPPlayer boris;
        GSPPlayer.getPlayerWithName("Boris", out boris);
        // The unfollow comes first, with its result ignored, so the follow below is a real change
        // whatever an earlier run left.
        GSPFollowership.unfollow(boris.id);
        int before, after;
        GSPFollowership.getFolloweeCount(out before);

        Assert.True(GSPFollowership.follow(boris.id).isSuccess());
        Assert.True(GSPFollowership.getFolloweeCount(out after).isSuccess());
        Assert.Equal(before + 1, after);
        GSPPlayer[] followees, recommendees;
        GSPFollowership.getFollowees(out followees);
        GSPFollowership.getRecommendees(out recommendees);
        Assert.Contains(followees, p => p.id == boris.id);
        Assert.DoesNotContain(recommendees, p => p.id == boris.id);
    }

    [Fact]
    public void AnAsyncCallbackArrivesOnTheMainThread()
    {
        int mainThread = Thread.CurrentThread.ManagedThreadId;
        GSPResult result = null;
        int callbackThread = 0;
        // The callback overload returns at once; the result is delivered later.
        GSPSession.checkIn(r => { result = r; callbackThread = Thread.CurrentThread.ManagedThreadId; });

        // Nothing has arrived before the first frame is pumped.
        Assert.Null(result);
        // The loop runs at most 500 frames of 10 ms, about five seconds, and stops as soon as the
        // callback has set result.
        for (int frame = 0; frame < 500 && result == null; frame++)
        {
            Thread.Sleep(10);
            EngineLoop.Frame();
        }
        // If the loop ran out, result is still null and isSuccess throws, which fails the test.
        Assert.True(result.isSuccess());
        // The callback ran during a Frame call on this thread, not on a worker thread.
        Assert.Equal(mainThread, callbackThread);
    }
}
