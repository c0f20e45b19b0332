/*
 * Runs the guild search screen: a text box, a result list of up to 20 guilds per page, and
 * Prev/Next page buttons. Search clears the guild manager's list and the panel, then requests
 * results using long.MaxValue as the cursor. Next requests the following page with the saved
 * search text and the cursor that UpdateGuildList recorded. Prev steps back inside the guild
 * manager and redraws without a request. UpdatePage uses the guild manager's page index and count
 * to decide which page buttons to show. SceneInit resets the screen and requests an unfiltered
 * list.
 */
using UnityEngine;

public class fcUIM_Guild_Search : MonoBehaviour
{
    const string _strGuildBtnSearch = "SearchButton";
    const string _strInput = "Input_limit";
    const string _strNextButton = "NextButton";
    const string _strPrevButton = "PrevButton";
  
    UIInput _uiSearchInput;

    private float _fClickTime;

    public GameObject m_DragUI;

	fcUIM_Guild_Search_DragPanel _scSearchGuildPanel = null;
	public fcUIM_Guild_Search_DragPanel p_scSearchGuildPanel { get { return _scSearchGuildPanel; } }

    GameObject _goDragSearchGuildList = null;
    public GameObject p_goDragSearchGuildList { get { return _goDragSearchGuildList; } }

    fcE_GUILD_SEARCH_TYPE _eSearchType;
    public enum fcE_GUILD_SEARCH_TYPE
    {
        Prev,
        Next
    }

    UILabel _scSearchPage;
    GameObject _goPageUI;
    GameObject _goPageBtnPrev;
    GameObject _goPageBtnNext;
    /// <summary>
    /// Search text of the last sent search, reused by Next so editing the box does not change the
    /// paging query.
    /// </summary>
    string _strLastSearch = string.Empty;
    /// <summary>
    /// Cursor for the Next request; it starts at 0 and is only changed when a result set has more
    /// than 20 entries.
    /// </summary>
    long _lLastGuildNO = 0;
    void Awake ( )
    {
        _goDragSearchGuildList = GameObject.Find("DragSearchGuildList");
        if( _goDragSearchGuildList == null )
        {
            fcDebug.LogError("Failed find DragSearchGuildList");
            return;
        }
		fcSingleton<fcUIManager>.Instance.FindComponent(_goDragSearchGuildList, "DragUIPanel", ref _scSearchGuildPanel);
        _scSearchGuildPanel.m_DragUI = _goDragSearchGuildList;

        GameObject goInput = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strInput);
        _uiSearchInput = goInput.GetComponent<UIInput>(); 

        GameObject objGuildSearch = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnSearch);
        fcSingleton<fcUIManager>.Instance.SetUILabel(objGuildSearch, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Search"));

        // Page
        _goPageUI = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "PageUI");
        fcSingleton<fcUIManager>.Instance.FindComponent(_goPageUI, "FriendPage", ref _scSearchPage);
        _scSearchPage.text = "1";

        // Caps the search box at 24 characters.
        _uiSearchInput.characterLimit = 24;

        _goPageBtnNext = fcUIEventButtonClick.AddCompoent(gameObject, _strNextButton);
        fcSingleton<fcUIManager>.Instance.SetActive(_goPageBtnNext, false);

        _goPageBtnPrev = fcUIEventButtonClick.AddCompoent(gameObject, _strPrevButton);
        fcSingleton<fcUIManager>.Instance.SetActive(_goPageBtnPrev, false);

        fcSingleton<fcUIManager>.Instance.SetActive(_goDragSearchGuildList, false);
    }
    void Event_Click( string strObjectName )
    {
		if( strObjectName == _strGuildBtnSearch )
		{
            // An empty label shows the name-limit message and sends nothing. This check runs
            // before the throttle, so it does not consume the 2-second window.
            if( _uiSearchInput.label.text.Length < 1 )
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton< fcGameText >.Instance.GetText("Guild_Create_Name_Limit"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
                return;
            }

            // _fClickTime starts at 0 and is stamped only after a request is sent. Example: a
            // search at 10.0 s sets it to 10.0; a click at 11.5 s (1.5 s later) is ignored; a
            // click at 12.1 s goes through.
            if( Time.realtimeSinceStartup - _fClickTime < 2.0f )
            {
                return;
            }

            fcSingleton<fcGuildManager>.Instance.GuildListRest();
            p_scSearchGuildPanel.AllDeleteItem();

			// long.MaxValue acts as the starting cursor for a fresh search, which SceneInit also
			// uses.
			fcSingleton< fcNetManager >.Instance.m_PacketHandler_Guild.Packet_GetGuildListReq(_uiSearchInput.label.text, long.MaxValue);
            _strLastSearch = _uiSearchInput.label.text;
            _fClickTime = Time.realtimeSinceStartup;
		}
		else if( strObjectName == _strNextButton )
		{
			// Next is not throttled and does not clear the current rows; it reuses _strLastSearch
			// and the cursor left by the latest result set of more than 20 entries.
			fcSingleton< fcNetManager >.Instance.m_PacketHandler_Guild.Packet_GetGuildListReq(_strLastSearch, _lLastGuildNO);
		}
		else if( strObjectName == _strPrevButton )
		{
			// Prev works only on data the guild manager already holds: it clears and steps back
			// the manager's list, then redraws the page label and rows with no network request.
			fcSingleton< fcGuildManager >.Instance.GuildListClear();
			fcSingleton< fcGuildManager >.Instance.PrevGuildList();
			UpdatePage();
			UpdateGuildList();
		}
    }

    public void UpdateGuildList()
    {
        fcUIM_Guild_GuildInfoData[] data = fcSingleton< fcGuildManager >.Instance.GetGuildListInfo();

        // Emptied before the null check, so a null result leaves the list blank and its active
        // state unchanged.
        p_scSearchGuildPanel.AllDeleteItem();

        if (data == null)
            return;

        fcSingleton<fcUIManager>.Instance.SetActive(p_goDragSearchGuildList.gameObject, true);

		int iCountData = 0;
        for (int i = 0; i < data.Length; i++ )
        {
			// iCountData always equals i here, so only indices 0 to 19 become rows. A 21st entry
			// is never shown; it only signals that another page exists.
			if (iCountData++ < 20)
				p_scSearchGuildPanel.AddDragItem(data[i], false);
        }

        p_scSearchGuildPanel.UpdateScrollDelay();

        SetCamera();

        if( data.Length > 20 )
        {
            // With 21 entries this takes index 19, the last row shown, as the cursor the next page
            // continues from.
            _lLastGuildNO = (long)data[data.Length - 2]._ulGuildNo;
        }
    }
	
    /// <summary>
    /// Same camera wiring as the ranking screen, but the viewport corners always come from this
    /// object's own LT and RB children.
    /// </summary>
    public void SetCamera()
    {
        GameObject goDraggablelUI = GameObject.Find("DragSearchGuildList");
        GameObject goNGUIRoot = GameObject.Find("Main");

        GameObject goDragAnchor = fcSingleton< fcUIManager >.Instance.FindChild(goDraggablelUI, "DragAnchor");
        UIAnchor scDragAnchor = goDragAnchor.GetComponent< UIAnchor >();

        GameObject goCamera = fcSingleton< fcUIManager >.Instance.FindChild(goNGUIRoot, "Camera");
        UICamera scCameraUI = goCamera.GetComponent<UICamera>();
        
        scDragAnchor.uiCamera = scCameraUI.GetComponent<Camera>();

        GameObject goDragCam = fcSingleton< fcUIManager >.Instance.FindChild(goDraggablelUI, "DragCam");
        UICamera scDragCamUI = goDragCam.GetComponent<UICamera>();
        scDragCamUI.enabled = true;

        UIViewport scDragViewport = goDragCam.GetComponent<UIViewport>();
        scDragViewport.sourceCamera = scCameraUI.GetComponent<Camera>();

        goCamera = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "LT");
        scDragViewport.topLeft = goCamera.transform;
        goCamera = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "RB");
        scDragViewport.bottomRight = goCamera.transform;
    }
    
    public void UpdatePage()
    {
        int iGuildCount = fcSingleton<fcGuildManager>.Instance.GuildListCount();

		if( iGuildCount > 0 )
		{
			// Prev is shown on every page except index 1.
			fcSingleton<fcUIManager>.Instance.SetActive(_goPageBtnPrev, (fcSingleton<fcGuildManager>.Instance.p_iGuildListIndex == 1) == false);
			// Next is shown only when exactly 21 guilds are held, one more than the 20 rows a page
			// shows. Example: page 3 with 21 guilds shows both buttons and the label "3".
			fcSingleton<fcUIManager>.Instance.SetActive(_goPageBtnNext, iGuildCount == 21);
			_scSearchPage.text = fcSingleton<fcGuildManager>.Instance.p_iGuildListIndex.ToString();
		}
		// With no guilds the whole page UI is hidden, and the buttons keep whatever state they had
		// before.
		fcSingleton<fcUIManager>.Instance.SetActive(_goPageUI, iGuildCount > 0);
    }

    public void SceneInit()
    {
        fcSingleton<fcGuildManager>.Instance.GuildListRest();
        _scSearchPage.text = "1";
        _uiSearchInput.text = string.Empty;
        _strLastSearch = string.Empty;

        // An empty search string with the long.MaxValue cursor requests the first page without a
        // name filter.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_GetGuildListReq(string.Empty, long.MaxValue);

        _uiSearchInput.defaultText = fcSingleton<fcGameText>.Instance.GetText("Guild_Search");
    }
    public void Show(bool bShow)
    {
        // Toggles only the drag result list, not this search object.
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragSearchGuildList, bShow);
    }
}
