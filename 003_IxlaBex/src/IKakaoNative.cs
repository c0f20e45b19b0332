/// <summary>
/// Two enums: KakaoAction gives each action an explicit code from 0 to 30, with Unknown at 0, the
/// default of an unset value. KakaoViewType numbers view kinds upward from Login at 0.
/// </summary>
public enum KakaoAction
{
    Unknown = 0,
    Init = 1,
    Authorized = 2,
    Login = 3,
    LocalUser = 4,
    Friends = 5,
    ShowMessageBlockDialog = 6,
    SendLinkMessage = 7,
    PostToKakaoStory = 8,
    Logout = 9,
    Unregister = 10,
    Token = 11,
    ShowAlertMessage = 12,
    InvitationEvent = 13,
    InvitationStates = 14,
    InvitationHost = 15,
    LoadGameInfo = 16,
    LoadGameUserInfo = 17,
    UpdateUser = 18,
    UseHeart = 19,
    UpdateResult = 20,
    UpdateMultipleResults = 21,
    LoadLeaderboard = 22,
    BlockMessage = 23,
    SendLinkGameMessage = 24,
    SendInviteLinkGameMessage = 25,
    LoadGameFriends = 26,
    LoadGameMessages = 27,
    AcceptGameMessage = 28,
    AcceptAllGameMessages = 29,
    DeleteUser = 30
}

/// <summary>
/// Only Login has an explicit value, so each later member is one more than the one before it, and
/// GameFriends is 6.
/// </summary>
public enum KakaoViewType
{
    Login = 0,
    Main,
    Friends,
    Leaderboard,
    InvitationTracking,
    Messages,
	GameFriends
}
