/*
 * Wraps the static FB SDK calls for the game: initialisation and deep-link invite parsing, login
 * and account upgrade, permission checks, feed posts for a new hero or item, and friend listing
 * and invites. Each public entry point starts an asynchronous FB call, and its callback carries
 * the flow on. For example, LoginFacebook leads to Connectting, which sends the game login and
 * then GetPermissions to fill _lstPermissions. RequestPermissions reads that cache, so gated calls
 * such as PrideFeed and GetFrindListReq return early until the needed grant is cached, and the
 * caller must retry. Friend and invite results go to the game's friend manager and UI.
 */
using Facebook.MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcFacebookManager : MonoBehaviour {
    /// <summary>
    /// Stored in _fbStatus. Only CONNECTED and DISCONNECT are ever assigned in this class.
    /// </summary>
    public enum eFACEBOOK_STATUS {
        CONNECTED = 0,
        DISCONNECT,
        ERROR,
        LOGIN_WAIT,
    }

    #region Instance
    private static fcFacebookManager _instance;

    /// <summary>
    /// PrideFeed appends a "hero/" or "item/" subfolder, the icon name and ".png" to this base.
    /// </summary>
    private string _FeedImageLink = fcResourceManager.PATCH_URL + "Feed/";
    protected eFACEBOOK_STATUS _fbStatus = eFACEBOOK_STATUS.DISCONNECT;
    /// <summary>
    /// Filled by FriendsCallback and cleared at the start of each GetFrindListReq that has the
    /// needed permission.
    /// </summary>
    protected List<fbFriend> _fbFriendList = new List<fbFriend>();
    protected List<string> _fbInstalled = new List<string>();
    /// <summary>
    /// Friend IDs built by ExcludeCallback and passed to every AppRequest as excluded IDs.
    /// </summary>
    protected List<string> _fbExcludeFriendList = new List<string>();

    /// <summary>
    /// Invite request ID from a deep link. It is 0 after Init, and DeepLinkCallback sets it when
    /// the link has request_ids.
    /// </summary>
    public ulong m_ulInvitation_no = 0;
    /// <summary>
    /// These three read the SDK directly, so they can disagree with Status, which changes only on
    /// this class's own paths.
    /// </summary>
    public bool p_bLoginComplete { get { return FB.IsLoggedIn; } }
    public string ID { get { return FB.UserId; } }
    public string AccessToken { get { return FB.AccessToken; } }
    public eFACEBOOK_STATUS Status { get { return _fbStatus; } }
    public static fcFacebookManager Instance {
        get {
            // Finds the scene instance on first use and caches it. While none exists, every read
            // logs an error and returns null, so callers must handle null.
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(fcFacebookManager)) as fcFacebookManager;
                if (_instance == null) {
                    fcDebug.LogError("Missing GlobalObject, Use for Facebook", "None");
                    return null;
                }
            }
            return _instance;
        }
    }
    #endregion

    #region member
    protected void AddFriend(string id, string name, bool installed, bool silhouette, string pictureUrl) {
        _fbFriendList.Add(new fbFriend(id, name, installed, silhouette, pictureUrl));
    }
    #endregion

    #region FB Life-Cycle management

    public void Init() {
        // Initialisation is asynchronous. OnInitComplete runs later to fetch the deep link, and
        // OnHideUnity receives the SDK's hide notifications.
        FB.Init(OnInitComplete, OnHideUnity);
        m_ulInvitation_no = 0;
    }

    private void OnInitComplete() {
        FB.GetDeepLink(DeepLinkCallback);
        fcDebug.Log("OnInitComplete()", "None");

        fcDebug.Log("--------------------------------------" + fcGetPhoneStatus.GetOSVersion(), "None");

        if (fcGetPhoneStatus.GetOSVersion() > 15) {
            FB.ActivateApp();
        }
    }

    private void DeepLinkCallback(FBResult result) {

        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }

        if (result.Text != null) {
            string strDeepLink = WWW.UnEscapeURL(result.Text);
            // The substring test only pre-filters. The exact token match below decides which value
            // is read.
            if (strDeepLink.Contains("request_ids")) {
                string[] linkParts = strDeepLink.Split('?', '&', '=', ',');
                for (int i = 0; i < linkParts.Length - 1; ++i) {
                    if (string.Equals(linkParts[i], "request_ids")) {
                        m_ulInvitation_no = Convert.ToUInt64(linkParts[i + 1]);
                        fcDebug.Log("requestID " + linkParts[i + 1] + " " + m_ulInvitation_no, "None");
                        break;
                    }
                }
            }
        }
    }

    private void PublishComplete(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }
    }

    //-------------------------------------------------------------------
    public void LoginFacebook() {
        // An existing session with a user ID and token skips the dialog. Otherwise login is asked
        // with an empty permission scope and continues in LoginCallback.
        fcDebug.Log("LoginFacebook()" + FB.IsLoggedIn, "None");
        if (FB.IsLoggedIn && !string.IsNullOrEmpty(FB.UserId) && !string.IsNullOrEmpty(FB.AccessToken))
            Connectting();
        else
            FB.Login(string.Empty, LoginCallback);
    }

    private void LoginCallback(FBResult result) {
        // A result without an error still goes through Connectting's own session check, so nothing
        // happens when no session exists.
        if (string.IsNullOrEmpty(result.Error))
            Connectting();
        else
            fcDebug.Log(result.Error, "None");
    }

    public void LogoutFacebook() {
        FB.Logout();
        _fbStatus = eFACEBOOK_STATUS.DISCONNECT;
    }

    /// <summary>
    /// Acts only with a full session. It shows the connecting message box, sends the game login
    /// keyed by the Facebook user ID, sets CONNECTED, and then refreshes the permission cache.
    /// </summary>
    private void Connectting() {
        if (FB.IsLoggedIn && !string.IsNullOrEmpty(FB.UserId) && !string.IsNullOrEmpty(FB.AccessToken)) {
            fcDebug.Log("CONNECTTING() " + FB.IsLoggedIn + FB.UserId, "None");

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CONNECTTING"), fcE_MESSAGEBOX_TYPE.NONE, null, 0, false, false);
            fcUIManager.m_LoginUI.SendLogin(FB.UserId, "a", true, false);
            _fbStatus = eFACEBOOK_STATUS.CONNECTED;
            GetPermissions();
        }
    }
    //-------------------------------------------------------------------

    public void RequestUpgradeFbAccount() {
        // Opens a login with no extra permissions, and callbackUpgrade continues the flow.
        FB.Login(string.Empty, callbackUpgrade);
    }

    private void callbackUpgrade(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }

        // The upgrade packet is sent with no fields set, and only once a full session exists.
        if (FB.IsLoggedIn && !string.IsNullOrEmpty(FB.UserId) && !string.IsNullOrEmpty(FB.AccessToken)) {
            fcDebug.Log("_NET_SEND_ : Packet_UpgradeAccountReq", "None");
            IxlaBex.UpgradeAccountReq packet_upgrade = new IxlaBex.UpgradeAccountReq();
            fcSingleton<fcNetManager>.Instance.Send(packet_upgrade.PacketToByte(), false);

            GetPermissions();
        }
    }
    //-------------------------------------------------------------------

    public void SetFeedReason(IxlaBex.AddHeroAck.CreateHeroReason hero, IxlaBex.AddItemAck.CreateItemReason item, int key) {
        // Stored for a later PrideFeed, which looks _Key up as a character when hero is not EMPTY
        // and otherwise as an item.
        _heroReason = hero;
        _itemReason = item;
        _Key = key;
        _showFeedButton = true;
    }

    public bool HasFeedReason() {
        // True only while logged in and after SetFeedReason without a later ClearFeedReason.
        // PrideFeed neither checks nor clears this flag.
        if (FB.IsLoggedIn == false || _showFeedButton == false)
            return false;

        return true;
    }
    public void ClearFeedReason() {
        _showFeedButton = false;
    }

    private IxlaBex.AddHeroAck.CreateHeroReason _heroReason; //포스팅시 사유(캐릭터용)
    private IxlaBex.AddItemAck.CreateItemReason _itemReason; //포스팅시 사유(아이템용)
    private int _Key; //포스팅시 사유 key 값.
    private bool _showFeedButton; //포스팅 버튼 보여줄것인가?

    // 프라이드 포스팅.
    public bool PrideFeed() {
        // Returns false without posting when not logged in, or when publish_actions is not yet
        // granted. In the second case RequestPermissions has already opened a permission login, so
        // the caller must call again after the cache refreshes.
        if (FB.IsLoggedIn == false)
            return false;

        if (RequestPermissions("publish_actions") == false)
            return false;

        string strFeedLinkCaption = fcSingleton<fcGameText>.Instance.GetText("FB_PostTitle_Get");
        string strFeedLinkPicture = _FeedImageLink;
        strFeedLinkCaption = strFeedLinkCaption.Replace("{NickName}", fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
        // A hero reason takes priority over an item reason. With both EMPTY, nothing is posted and
        // false is returned.
        if (_heroReason != IxlaBex.AddHeroAck.CreateHeroReason.EMPTY) //캐릭터 있을시.
        {
            fcDataInfoCharacter dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_Key, fcE_DATAINFO_TYPE.Character);

            strFeedLinkCaption = strFeedLinkCaption.Replace("{Name}", dataInfo.m_strName);

            string strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostNewHero_Defult");
            // Unlisted reasons keep the default text. Both purchase cases share one text, with
            // {SomeThing} replaced by the currency name.
            switch (_heroReason) {
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_COMBINE: strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostNewHero_ Combination"); break;
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CARAT:
                    strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostNewHero_invitation");
                    strFeedLinkDescription = strFeedLinkDescription.Replace("{SomeThing}", fcSingleton<fcGameText>.Instance.GetText("Carat"));
                    break;
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR:
                    strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostNewHero_invitation");
                    strFeedLinkDescription = strFeedLinkDescription.Replace("{SomeThing}", fcSingleton<fcGameText>.Instance.GetText("Honor"));
                    break;
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_MISSION: strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostNewHero_inMission"); break;
            }
            strFeedLinkDescription = strFeedLinkDescription.Replace("{NickName}", fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
            strFeedLinkDescription = strFeedLinkDescription.Replace("{HeroRank}", fcGAME_TYPE.GetGradeString(dataInfo.m_eGradeType, false));
            strFeedLinkDescription = strFeedLinkDescription.Replace("{HeroName}", dataInfo.m_strName);

            // For example, icon name "abc" gives the feed base followed by "hero/abc.png".
            strFeedLinkPicture = strFeedLinkPicture + "hero/" + dataInfo.m_strIconName + ".png";

            Feed(strFeedLinkCaption, strFeedLinkDescription, strFeedLinkPicture);
            return true;
        }
        else if (_itemReason != IxlaBex.AddItemAck.CreateItemReason.EMPTY) { //아이템 있을시.
            fcDataInfoItem dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_Key, fcE_DATAINFO_TYPE.Item);

            strFeedLinkCaption = strFeedLinkCaption.Replace("{Name}", dataInfo.m_strName);

            string strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostItem_Defult");
            switch (_itemReason) {
                case IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_COMBINE: strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostItem_Combination"); break;
                case IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_HONOR: strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostItem_invitation"); break;
                case IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_REWARD_MISSION: strFeedLinkDescription = fcSingleton<fcGameText>.Instance.GetText("FB_PostItem_inMission"); break;
            }
            strFeedLinkDescription = strFeedLinkDescription.Replace("{NickName}", fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
            strFeedLinkDescription = strFeedLinkDescription.Replace("{ItemRank}", fcGAME_TYPE.GetGradeString(dataInfo.m_eGradeType, false));
            strFeedLinkDescription = strFeedLinkDescription.Replace("{ItemName}", dataInfo.m_strName);

            strFeedLinkPicture = strFeedLinkPicture + "item/" + dataInfo.m_strIconName + ".png";

            Feed(strFeedLinkCaption, strFeedLinkDescription, strFeedLinkPicture);
            return true;
        }
        return false;
    }

    //-------------------------------------------------------------------

    // 피드
    private const string _FeedLink = "https://www.facebook.com/helloherogame"; // 캡션 누르면 이동할 Link
    private const string _FeedActionLink = "https://apps.facebook.com/";

    private void Feed(string FeedLinkCaption, string FeedLinkDescription, string FeedPicture) {
        // Posts through the SDK feed dialog with the fixed page link and the name "HELLO HERO". An
        // exception thrown by the call itself is only logged, while result errors arrive in
        // FeedComplete.
        try {
            FB.Feed(string.Empty, _FeedLink, "HELLO HERO", FeedLinkCaption, FeedLinkDescription, FeedPicture, string.Empty, string.Empty, string.Empty, string.Empty, null, FeedComplete);
        }
        catch (Exception e) {
            fcDebug.LogError(e.Message, "None");
        }
    }

    private void FeedComplete(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }
    }

    private void OnHideUnity(bool isGameShown) {
        // Every hide notification, whether the game is hidden or shown again, sets DISCONNECT.
        // isGameShown is only logged.
        fcDebug.Log("OnHideUnity " + isGameShown, "None");
        _fbStatus = eFACEBOOK_STATUS.DISCONNECT;
    }

    private void PublishComplete(string response) {
        fcDebug.Log("publish response: " + response, "None");
    }

    private void PublishError(string error) {
        fcDebug.Log("publish error: " + error, "None");
    }
    #endregion

    #region GetFrindList
    public void GetFrindListReq() {
        // Without user_friends, RequestPermissions starts a login and this returns before the
        // clear, so the old list stays. The request is sent only while logged in, and
        // FriendsCallback handles the reply.
        if (RequestPermissions("user_friends") == false)
            return;

        _fbFriendList.Clear();

        if (FB.IsLoggedIn == true)
            FB.API("/v2.7/me/invitable_friends", Facebook.HttpMethod.GET, FriendsCallback);
    }

    private void installedCallback(FBResult result) {
    }

    private void FriendsCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }

        // Expects {"data":[{"id","name","picture":{"data":{"is_silhouette","url"}}}]}. Keys are
        // indexed and cast without checks.
        IDictionary JsonList = Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary;
        List<System.Object> JArray = JsonList["data"] as List<System.Object>;

        foreach (IDictionary a in JArray) {
            string str_id = (a["id"]).ToString();
            string str_name = (a["name"]).ToString();

            System.Object picture = a["picture"];
            Dictionary<string, System.Object> picture_data = picture as Dictionary<string, System.Object>;

            System.Object data = picture_data["data"];
            Dictionary<string, System.Object> data_data = data as Dictionary<string, System.Object>;

            // ToString on a parsed JSON bool yields "True" or "False", hence the comparison with
            // "True".
            string str_is_silhouette = (data_data["is_silhouette"]).ToString();
            string str_url = (data_data["url"]).ToString();

            // Every entry is stored as not installed, so _UpdateFriends passes all of them on.
            AddFriend(str_id, str_name, false, str_is_silhouette == "True", str_url);
        }
        _UpdateFriends();
    }
    #endregion

    #region Invit and Exclude FriendList
    public void GetExcludeFriendList() {
        // First step of the invite flow. It collects friends reported with an installed field, and
        // ExcludeCallback then opens the invite dialog. Like GetFrindListReq, it returns early and
        // keeps the old list when user_friends must first be requested.
        if (RequestPermissions("user_friends") == false)
            return;

        _fbExcludeFriendList.Clear();

        if (FB.IsLoggedIn == true)
            FB.API("me/friends?fields=installed", Facebook.HttpMethod.GET, ExcludeCallback);
    }

    private void ExcludeCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }

        IDictionary JsonList = Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary;
        List<System.Object> JArray = JsonList["data"] as List<System.Object>;

        foreach (IDictionary a in JArray) {
            // Presence of the installed key is enough, whatever its value.
            if (a["installed"] != null)
                _fbExcludeFriendList.Add((a["id"]).ToString());
        }

        // No preset recipients are given, so the dialog lets the user choose while the exclude
        // list just built applies.
        fcFacebookManager.Instance.InviteFriend(null, "HELLO HERO!", fcSingleton<fcGameText>.Instance.GetText("FB_Invite_Message"));
    }

    // 초대 보내기
    public void InviteFriend(string[] strID, string strTitle, string strMessage, string strData = "", string strFilter = "") {
        if (FB.IsLoggedIn == false)
            return;

        List<object> filters = null;
        int? maxRecipients = null;
        try {
            // Null or empty strID becomes null recipients. The exclude list is always passed, so
            // IDs from the last GetExcludeFriendList stay in effect.
            FB.AppRequest(strMessage, (strID == null || strID.Length == 0) ? null : strID,
                             filters,
                             (_fbExcludeFriendList == null) ? null : _fbExcludeFriendList.ToArray(),
                             maxRecipients,
                             strData,
                             strTitle,
                             InviteFriendCallback);
        }
        catch (Exception e) {
            fcDebug.LogError(e.Message, "None");
        }
    }

    private void InviteFriendCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }
        string strResultText = WWW.UnEscapeURL(result.Text);
        fcDebug.Log(strResultText, "None");

        // Only unescaped text containing "request" is parsed, and a reply with a cancelled key is
        // ignored. Only the first "to" entry goes to the server check, the friend manager and the
        // invite list, even if several were chosen.
        if (strResultText.Contains("request")) {
            IDictionary dicResult = Facebook.MiniJSON.Json.Deserialize(strResultText) as IDictionary;
            if (dicResult["cancelled"] == null) {
                List<System.Object> JArray = dicResult["to"] as List<System.Object>;
                if (JArray.Count > 0) {
                    string strToID = JArray[0].ToString();
                    fcDebug.Log("to: " + strToID, "None");

                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_InviteKakaoBuddyCheckResultReq(strToID);
                    fcSingleton<fcFriendManager>.Instance.AddInviteeMessageID(strToID);
                    if (fcUIManager.m_FriendUI != null) {
                        fcUIManager.m_FriendInviteUI.p_scFacebookInviteList.DisableInvitationUserID(strToID);
                    }
                }
            }
        }
    }
    #endregion

    #region Util
    /// <summary>
    /// Turns every friend not marked installed into a row with zeroed game fields, the Facebook ID
    /// as unique key and the picture URL. It then replaces the friend manager's external list and
    /// queues an fcGM_ExternFriendListAck message.
    /// </summary>
    private void _UpdateFriends() {
        List<fcUIM_Friend_FriendInfoData> lstInviteFriendData = new List<fcUIM_Friend_FriendInfoData>();

        foreach (fbFriend fd in _fbFriendList) {
            string uid = fd.ID;

            if (!fd.Installed) {
                lstInviteFriendData.Add(new fcUIM_Friend_FriendInfoData(0,                  //AccountID
                                                                        fd.Name,                 //Name
                                                                        0,                       //RacingPoint
                                                                        false,                  //bSendText
                                                                        false,                  //bSendPowder
                                                                        fd.PictureURL,          //PictureURL
                                                                        0,                      //level
                                                                        false,                  //bGiftPackBlock
                                                                        0,                      //lastlogintime
                                                                        fcE_FRIEND_PART.ExternFriendList, //eFriendPart
                                                                        uid, //uniquekey
                                                                        System.DateTime.Now,         //firstaddtime
                                                                        fcE_GRADE_TYPE.Normal,          //eGradeType
                                                                        true,                   // bInstalled                                                                       
                                                                        false,
                                                                        fce_FRIEND_VISIT_TYPE.Default));
            }
        }
        fcSingleton<fcFriendManager>.Instance.SetExternFriends(lstInviteFriendData.ToArray());
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ExternFriendListAck(0), false);
    }
    #endregion

    #region fbFriend
    /// <summary>
    /// Holds one friend entry, with values fixed at construction.
    /// </summary>
    public class fbFriend {
        private string _strID;
        private string _strName;
        private bool _installed;
        private bool _pictureSilhouette;
        private string _pictureURL;

        public fbFriend(string id, string name, bool installed, bool pictureSilhouette, string pictureURL) {
            _strID = id;
            _strName = name;
            _installed = installed;
            _pictureSilhouette = pictureSilhouette;
            _pictureURL = pictureURL;
        }

        public string ID { get { return _strID; } }
        public string Name { get { return _strName; } }
        public bool Installed { get { return _installed; } }
        public bool IsPictureSilhouette { get { return _pictureSilhouette; } }
        public string PictureURL { get { return _pictureURL; } }
    }
    #endregion

    /// <summary>
    /// Cached "data" array of the permissions reply, each entry holding "permission" and "status".
    /// It is null until the first successful PermissionsCallback and is replaced on each refresh.
    /// </summary>
    protected IList _lstPermissions;

    private void GetPermissions() {
        string queryString = string.Format("/v2.7/{0}/permissions", FB.UserId);

        FB.API(queryString, Facebook.HttpMethod.GET, PermissionsCallback);
    }

    private void PermissionsCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }

        IDictionary JsonList = Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary;
        _lstPermissions = JsonList["data"] as IList;
    }

    public bool RequestPermissions(string strPermissions) {
        // Returns true only for a cached entry with this name and status "granted". A non-granted
        // match stops the search, and a missing name or empty cache falls through. In each such
        // case the method opens a login asking for the permission and returns false. For example,
        // a cached user_friends entry with status declined opens that login.
        if (_lstPermissions != null) {
            foreach (IDictionary permission in _lstPermissions) {
                if (permission["permission"].ToString() == strPermissions) {
                    if (permission["status"].ToString() == "granted")
                        return true;
                    else
                        break;
                }
            }
        }

        FB.Login(strPermissions, callbackRequestPublishActions);
        return false;
    }

    /// <summary>
    /// Used for every permission request, not only publish_actions. On success it refetches
    /// permissions so that RequestPermissions can see the new status.
    /// </summary>
    private void callbackRequestPublishActions(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            fcDebug.Log(result.Error, "None");
            return;
        }

        GetPermissions();
    }
} // fcFacebookManager
