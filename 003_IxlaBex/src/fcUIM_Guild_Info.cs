/*
 * Shows one guild's details, either the player's own guild or a visited one, and drives the
 * member, management and join-request scroll lists. Awake resolves labels, buttons, inputs and the
 * three list roots by name, then hides the lists and the master and member groups. SetGuildInfo
 * picks the source record by m_VisitGuildNo, fills the labels and toggles grade-dependent
 * controls; the Set helpers and both Ack methods read that chosen record, so SetGuildInfo runs
 * first. UpdateGuildMember and UpdateGuildRequest rebuild rows from fcGuildManager, then attach
 * each list's drag camera to the main UI camera.
 */
using UnityEngine;

//============================================
//길드 정보.
public class fcUIM_Guild_Info : MonoBehaviour
{
    /// <summary>
    /// Child object names given to fcUIEventButtonClick.AddCompoent in Awake; Event_Click compares
    /// the incoming name against these to pick the action.
    /// </summary>
    const string _strBtnJoinRequest = "BTN_JoinRequest";

    const string _strGuildDescModifyBtn = "BTN_GuildDescModify";
    const string _strGuildNoticeModifyBtn = "BTN_GuildNoticeModify";

    UILabel _scNotice;
    UILabel _scGuildName;
    UILabel _scGuildMember;
    UILabel _scGuildPoint;
    UILabel _scDesc;

    GameObject _goJoinRequest;
    /// <summary>
    /// Control groups toggled by SetGuildInfo: _goMaster only for grade 1 or 2 viewing their own
    /// guild in the Info part, _goMember for anyone in the Info part; both start hidden in Awake.
    /// </summary>
    GameObject _goMaster;
    GameObject _goGuildDescModifyBtn;
    GameObject _goGuildNoticeModifyBtn;
    GameObject _goMember;

    /// <summary>
    /// Row containers for the three lists, each taken from the DragUIPanel child of its scene root
    /// in Awake and exposed read-only to the guild UI.
    /// </summary>
    fcUIM_Guild_Member_DragPanel _scGuildMemberPanel;
    public fcUIM_Guild_Member_DragPanel p_scGuildMemberPanel 
    {
 		get{ return _scGuildMemberPanel;}
    }

    fcUIM_Guild_Management_DragPanel _scGuildManagementPanel;
    public fcUIM_Guild_Management_DragPanel p_scGuildManagementPanel 
    {
 		get{ return _scGuildManagementPanel;}
    }

    fcUIM_Guild_Request_DragPanel _scGuildRequestPanel;
    public fcUIM_Guild_Request_DragPanel p_scGuildRequestPanel 
    {
 		get{ return _scGuildRequestPanel;}
    }

    /// <summary>
    /// Scene roots of the three lists, found by name in Awake; ShowDragPanel and OnDisable switch
    /// them on and off as whole objects.
    /// </summary>
    GameObject _goDragGuildMember;
    public GameObject p_goDragGuildMember 
    {
 		get{ return _goDragGuildMember;}
    }

    GameObject _goDragGuildManagement;
    public GameObject p_goDragGuildManagement 
    {
 		get{ return _goDragGuildManagement;}
    }

    GameObject _goDragGuildRequest;
    public GameObject p_goDragGuildRequest 
    {
 		get{ return _goDragGuildRequest;}
    }

    /// <summary>
    /// The description and notice inputs; their colliders are switched off for anyone who may not
    /// edit, so the field cannot be clicked into.
    /// </summary>
    UIInput _InputUIDesc;
    BoxCollider _bcInputDesc;

    UIInput _InputUINotice;
    BoxCollider _bcInputNotice;

    /// <summary>
    /// Text sent with the last modify request, kept until the matching Ack copies it into
    /// _GuildInfo; null before any modify click.
    /// </summary>
    string _strSavgeGuildDesc;
    string _strSaveGuildNotice;

    /// <summary>
    /// Record currently on screen, set only by SetGuildInfo; every Set helper and both Ack methods
    /// read it, so SetGuildInfo has to run first.
    /// </summary>
    fcGuildInfo _GuildInfo;

    UISprite _spGuildIcon;

    void Awake()
    {
        // GameObject.Find only returns active objects, so these roots must be active when Awake
        // runs; if one is missing the method logs and returns, leaving every later field unset.
        _goDragGuildMember = GameObject.Find("DragGuildMemberList");

        if (_goDragGuildMember == null)
        {
            fcDebug.LogError("Failed find DragGuildMember");
            return;
        }

        _goDragGuildManagement = GameObject.Find("DragGuildManagement");

        if (_goDragGuildManagement == null)
        {
            fcDebug.LogError("Failed find DragGuildManagement");
            return;
        }

        _goDragGuildRequest = GameObject.Find("DragGuildRequestList");

        if (_goDragGuildRequest == null)
        {
            fcDebug.LogError("Failed find DragGuildRequestList");
            return;
        }
        // Each panel component is looked up under the root's DragUIPanel child and handed back its
        // root through m_DragUI.
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Guild_Member_DragPanel>(_goDragGuildMember, "DragUIPanel", ref _scGuildMemberPanel);
        _scGuildMemberPanel.m_DragUI = _goDragGuildMember;

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Guild_Management_DragPanel>(_goDragGuildManagement, "DragUIPanel", ref _scGuildManagementPanel);
        _scGuildManagementPanel.m_DragUI = _goDragGuildManagement;

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Guild_Request_DragPanel>(_goDragGuildRequest, "DragUIPanel", ref _scGuildRequestPanel);
        _scGuildRequestPanel.m_DragUI = _goDragGuildRequest;

        _goJoinRequest = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnJoinRequest);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goJoinRequest, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_JoinRequest"));

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildDesc", ref _scDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildNotice", ref _scNotice);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildName", ref _scGuildName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildMember", ref _scGuildMember);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildPoint", ref _scGuildPoint);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Position_GuldIcon", ref _spGuildIcon);

        //우리길드가 아닐때는 버튼 가져온다.현재 우리길드가없을때만.
        ShowRequestBtn(fcSingleton<fcGuildManager>.Instance.m_cRequestGuildInfo._ulNo == 0 && fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0);

        _goMaster = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Master");
        fcSingleton<fcUIManager>.Instance.SetActive(_goMaster, false);

        _goMember = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Member");
        fcSingleton<fcUIManager>.Instance.SetActive(_goMember, false);;

        // Both modify buttons use the same localized label text.
        _goGuildDescModifyBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildDescModifyBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGuildDescModifyBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Modify"));

        _goGuildNoticeModifyBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildNoticeModifyBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGuildNoticeModifyBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Modify"));

        fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "Input_GuildDesc", ref _InputUIDesc);
        _bcInputDesc = _InputUIDesc.gameObject.GetComponent<BoxCollider>();
        // The description is capped at 50 typed characters and the notice at 30.
        _InputUIDesc.characterLimit = 50;

        fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "Input_GuildNotice", ref _InputUINotice);
        _bcInputNotice = _InputUINotice.gameObject.GetComponent<BoxCollider>();
        _InputUINotice.characterLimit = 30;

        //Drag및 Scroll들은 모두 비활성화.
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildMember, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildManagement, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildRequest, false);
    }

    void Event_Click(string strObjectName)
    {
        // A join request needs three things at click time: a visited guild (m_VisitGuildNo not 0),
        // no own guild and no pending request; otherwise the click does nothing.
        if (strObjectName == _strBtnJoinRequest)
        {
            //방문 길드가 존재할때이다.그러니 이때에 Request를 날리도록 한다.
            if (fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo != 0 && fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0
                && fcSingleton<fcGuildManager>.Instance.m_cRequestGuildInfo._ulNo == 0)
            {
                string strMessage = fcSingleton<fcGameText>.Instance.GetText("Guild_JoinRequest");
                // The request is sent only from confirmRequestJoin, after the player picks OK in
                // this two-button box.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL,
                    confirmRequestJoin);
            }
        }
        else if (strObjectName == _strGuildDescModifyBtn)
        {
            // Sends what the description label currently shows and keeps a copy for
            // ModifyGuildIntroductionAck to commit.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_ModifyGuildIntroductionReq(_scDesc.text);

            _strSavgeGuildDesc = _scDesc.text;
        }
        else if (strObjectName == _strGuildNoticeModifyBtn)
        {
            // Same pattern for the notice; a second click before the ack overwrites the saved
            // copy.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_ModifyGuildNoticeReq(_scNotice.text);
            _strSaveGuildNotice = _scNotice.text;
        }
    }

    /// <summary>
    /// Any non-OK choice closes without a request; the guild number is read again here, so it is
    /// the visit target at confirm time.
    /// </summary>
    void confirmRequestJoin(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_RequestToJoinGuildReq(fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo);
        }
    }

    public void SetGuildInfo()
    {
        // m_VisitGuildNo 0 means no visit, so the player's own guild record is shown; any other
        // value shows the visited guild's record.
        if (fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo == 0)
        {
            _GuildInfo = fcSingleton<fcGuildManager>.Instance._cGuildInfo;
        }
        else
        {
            _GuildInfo = fcSingleton<fcGuildManager>.Instance.m_cVisitGuildInfo;
        }

        //이름은 Visit길드 확인 해야함.
        SetGuildName();
        //멤버 수도 Visit확인 해야함.
        SetMemberCount();
        //길드가 가진 포인트도 Visit 검사 ㄱㄱ.
        SetGuildPoint();

        SetGuildNotice();
        //길드 설명 Visit 검사.
        SetGuildDesc();
        //길드 마크도 Visit검사 ㄱㄱ.
        SetGuildMark();

        //우리길드가 아닐때는 버튼 가져온다.현재 우리길드가없을때만.
        ShowRequestBtn(fcSingleton<fcGuildManager>.Instance.m_cRequestGuildInfo._ulNo == 0 && fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0);

        //멤버일 경우. 또는 방문 길드일 경우.
        if (fcUIManager.m_GuildUI.p_ePart == fcE_GUILD_PART.Info)
        {
            //길마일경우.
            if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == 2 || fcSingleton<fcGuildManager>.Instance.m_iMyGrade == 1)
            {
                if (fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo == 0)
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_goMaster, true);
                    fcUIManager.m_GuildUI.SetManagement();
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_goMaster, false);
                }
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetActive(_goMaster, false);
            }
            fcSingleton<fcUIManager>.Instance.SetActive(_goMember, true);
        }
        else
        {
            // In every other part both groups are hidden.
            fcSingleton<fcUIManager>.Instance.SetActive(_goMaster, false);
            fcSingleton<fcUIManager>.Instance.SetActive(_goMember, false);
        }
    }

    public void SetGuildName()
    {
        // For level 3 and name Alpha the label reads "Lv.3 Alpha".
        string strName = "Lv." + _GuildInfo._iLevel.ToString() + " " + _GuildInfo._strName;

        _scGuildName.text = strName;
    }

    public void SetMemberCount()
    {
        // Localized caption, then " : ", then the count, for example the caption followed by " :
        // 12".
        _scGuildMember.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_MemberCount") + " : " + _GuildInfo._iMemberCount.ToString();
    }

    public void SetGuildPoint()
    {
        _scGuildPoint.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Point") + " : " + _GuildInfo.m_iPoint.ToString();
    }

    public void SetGuildNotice()
    {
        //가입되어 있을때만 보여준다.
        if (_GuildInfo._myGuild)
        {
            _scNotice.text = _GuildInfo._strNotice;
        }
        else
        {
            _scNotice.text = string.Empty;
        }

        // Editing the notice is allowed only to grade 1 or 2 inside their own guild; everyone else
        // gets a disabled collider and a hidden modify button.
        if (_GuildInfo._myGuild)
        {
            //길마일경우.
            if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == 2 || fcSingleton<fcGuildManager>.Instance.m_iMyGrade == 1)
            {
                _bcInputNotice.gameObject.GetComponent<Collider>().enabled = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goGuildNoticeModifyBtn, true);
            }
            else
            {
               _bcInputNotice.gameObject.GetComponent<Collider>().enabled = false;
               fcSingleton<fcUIManager>.Instance.SetActive(_goGuildNoticeModifyBtn, false);
            }
        }
        else
        {
            _bcInputNotice.gameObject.GetComponent<Collider>().enabled = false;
            fcSingleton<fcUIManager>.Instance.SetActive(_goGuildNoticeModifyBtn, false);
        }
        
    }

    public void SetGuildDesc()
    {
        //가입되어 있을때만 보여준다.
        if (_GuildInfo._myGuild)
        {
            //길마일경우.
            if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == 2 || fcSingleton<fcGuildManager>.Instance.m_iMyGrade == 1 )
            {
                _bcInputDesc.gameObject.GetComponent<Collider>().enabled = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goGuildDescModifyBtn, true);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetActive(_goGuildDescModifyBtn, false);
                _bcInputDesc.gameObject.GetComponent<Collider>().enabled = false;
            }
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goGuildDescModifyBtn, false);
            _bcInputDesc.gameObject.GetComponent<Collider>().enabled = false;
        }

        // Unlike the notice, the description text is set for any guild, joined or not; only
        // editing is restricted.
        _scDesc.text = _GuildInfo._strIntroduction;
    }

    public void SetGuildMark()
    {
        // The icon is chosen from the guild's ranking and guild number, both cast to the types
        // SetGuildIcon takes.
        fcSingleton<fcUIManager>.Instance.SetGuildIcon(_spGuildIcon, (int)_GuildInfo.m_iRanking,(long)_GuildInfo._ulNo);
    }

    //JoinRequest 버튼 On/Off. 한다.현재 로컬 유저의 길드상태와 방문 상태를 체크해서 갖고 온다.
    public void ShowRequestBtn(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goJoinRequest, bShow);
    }

    //GuildMemberList를 현재 UI에 적용하도록 한다.
    public void UpdateGuildMember()
    {
        fcUIM_Guild_GuildMemberData[] cLocalGuildMember;

        // The source list follows the visit state, and fcGuildManager sorts it before it is
        // fetched, so rows appear in that order.
        if (fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo == 0)
        {
            //멤버 리스트를 정렬한다.
            fcSingleton<fcGuildManager>.Instance.MemberListSort();

            cLocalGuildMember = fcSingleton<fcGuildManager>.Instance.GetGuildMember();
        }
        else
        {
            //멤버 리스트를 정렬한다.
            fcSingleton<fcGuildManager>.Instance.VisitMemberListSort();

            cLocalGuildMember = fcSingleton<fcGuildManager>.Instance.GetVisitGuildMember();
        }

        //멤버에서
        if (fcUIManager.m_GuildUI.p_ePart == fcE_GUILD_PART.Info)
        {
            // In the Info part, rows go to the member panel; any other part fills the management
            // panel with the same data.
            fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildMember, true);

            // Old rows are removed first, so calling this again rebuilds the list instead of
            // appending duplicates.
            _scGuildMemberPanel.AllDeleteItem(true);

            foreach (fcUIM_Guild_GuildMemberData guildInfo in cLocalGuildMember)
            {
                _scGuildMemberPanel.AddDragItem(guildInfo);
            }

            // The scroll refresh is scheduled with a 0.2 second delay after the rows are added,
            // then the list's camera is wired up.
            _scGuildMemberPanel.UpdateScrollDelay(0.2f, true);

            SetCameraMember();
        }
        //매니지에서.
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildManagement, true);

            _scGuildManagementPanel.AllDeleteItem(true);
            foreach (fcUIM_Guild_GuildMemberData guildInfo in cLocalGuildMember)
            {
                _scGuildManagementPanel.AddDragItem(guildInfo);
            }
            
            _scGuildManagementPanel.UpdateScrollDelay(0.2f, true);

            SetCameraManagement();
        }

    }

    //GuildRequest를 Scroll에 Update시키도록 한다.
    public void UpdateGuildRequest()
    {
        // Same rebuild pattern as UpdateGuildMember: sort, fetch, show the request list, clear,
        // add each row, delayed scroll refresh, then camera setup.
        fcSingleton<fcGuildManager>.Instance.RequestListSort();

        fcUIM_Guild_RequestData[] cRequestList = fcSingleton<fcGuildManager>.Instance.GetGuildRequest();

        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildRequest,true);

        _scGuildRequestPanel.AllDeleteItem(true);

        foreach (fcUIM_Guild_RequestData guildInfo in cRequestList)
        {
            _scGuildRequestPanel.AddDragItem(guildInfo);
        }

        _scGuildRequestPanel.UpdateScrollDelay(0.2f, true);

        SetCameraRequest();
    }

    public void SetCameraMember()
    {
        // Looks the root up again by name; it must be active, which UpdateGuildMember ensures by
        // activating it just before this call.
        GameObject goRoot = GameObject.Find("DragGuildMemberList");

        GameObject UIRoot = GameObject.Find("Main");

        GameObject goDragAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goRoot, "DragAnchor");
        UIAnchor uiAnchor = goDragAnchor.GetComponent<UIAnchor>();

        GameObject goMainCam = fcSingleton<fcUIManager>.Instance.FindChild(UIRoot, "Camera");
        UICamera uiMainCam = goMainCam.GetComponent<UICamera>();

        // The anchor and the drag camera's viewport both take the Camera component of the main UI
        // camera found under the "Main" object.
        uiAnchor.uiCamera = uiMainCam.GetComponent<Camera>();

        GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(goRoot, "DragCam");
        UICamera uiDragCam = goDragCam.GetComponent<UICamera>();
        // The list's own UICamera is switched on so its rows receive input.
        uiDragCam.enabled = true;

        UIViewport uiViewport = goDragCam.GetComponent<UIViewport>();

        uiViewport.sourceCamera = uiMainCam.GetComponent<Camera>();

        // The viewport corners come from the LT and RB children of this info panel.
        GameObject goLT = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "LT");
        uiViewport.topLeft = goLT.transform;

        GameObject goRB = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "RB");
        uiViewport.bottomRight = goRB.transform;
    }

    public void SetCameraManagement()
    {
        GameObject goRoot = GameObject.Find("DragGuildManagement");

        GameObject UIRoot = GameObject.Find("Main");

        GameObject goDragAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goRoot, "DragAnchor");
        UIAnchor uiAnchor = goDragAnchor.GetComponent<UIAnchor>();

        GameObject goMainCam = fcSingleton<fcUIManager>.Instance.FindChild(UIRoot, "Camera");
        UICamera uiMainCam = goMainCam.GetComponent<UICamera>();

        uiAnchor.uiCamera = uiMainCam.GetComponent<Camera>();

        GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(goRoot, "DragCam");
        UICamera uiDragCam = goDragCam.GetComponent<UICamera>();
        uiDragCam.enabled = true;

        UIViewport uiViewport = goDragCam.GetComponent<UIViewport>();

        uiViewport.sourceCamera = uiMainCam.GetComponent<Camera>();

        // Management and request lists take their corners from a separate "Request&Management"
        // object instead; if it is not found, the viewport keeps whatever corners it had.
        GameObject goRequestRoot= GameObject.Find("Request&Management");

        if(goRequestRoot != null)
        {
            GameObject goLT = fcSingleton<fcUIManager>.Instance.FindChild(goRequestRoot, "LT");
            uiViewport.topLeft = goLT.transform;
            
            GameObject goRB = fcSingleton<fcUIManager>.Instance.FindChild(goRequestRoot, "RB");
            uiViewport.bottomRight = goRB.transform;
        }
    }

    public void SetCameraRequest()
    {
        GameObject goRoot = GameObject.Find("DragGuildRequestList");

        GameObject UIRoot = GameObject.Find("Main");

        GameObject goDragAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goRoot, "DragAnchor");
        UIAnchor uiAnchor = goDragAnchor.GetComponent<UIAnchor>();

        GameObject goMainCam = fcSingleton<fcUIManager>.Instance.FindChild(UIRoot, "Camera");
        UICamera uiMainCam = goMainCam.GetComponent<UICamera>();

        uiAnchor.uiCamera = uiMainCam.GetComponent<Camera>();

        GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(goRoot, "DragCam");
        UICamera uiDragCam = goDragCam.GetComponent<UICamera>();
        uiDragCam.enabled = true;

        UIViewport uiViewport = goDragCam.GetComponent<UIViewport>();

        uiViewport.sourceCamera = uiMainCam.GetComponent<Camera>();

        GameObject goRequestRoot = GameObject.Find("Request&Management");

        if (goRequestRoot != null)
        {
            GameObject goLT = fcSingleton<fcUIManager>.Instance.FindChild(goRequestRoot, "LT");
            uiViewport.topLeft = goLT.transform;

            GameObject goRB = fcSingleton<fcUIManager>.Instance.FindChild(goRequestRoot, "RB");
            uiViewport.bottomRight = goRB.transform;
        }
    }

    /// <summary>
    /// Commits the description saved at click time into _GuildInfo and redraws it; if no modify
    /// click came first, the saved value is null.
    /// </summary>
    public void ModifyGuildIntroductionAck()
    {
        _GuildInfo._strIntroduction = _strSavgeGuildDesc;

        SetGuildDesc();
    }


    public void ModifyGuildNoticeAck()
    {
        // Same for the notice, using the copy saved in Event_Click.
        _GuildInfo._strNotice = _strSaveGuildNotice;

        SetGuildNotice();
    }

    //각 파트에 맞는 Drag화면들을 켰다 껏다 한다.
    public void ShowDragPanel(fcE_GUILD_PART part)
    {
        // All three own lists are hidden first, so at most one of them shows; the Ranking and Shop
        // lists belong to other parts and are only switched on here, never off.
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildMember, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildManagement, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildRequest, false);

        switch (part)
        {
            case fcE_GUILD_PART.Info:
                fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildMember, true);
                break;
            case fcE_GUILD_PART.Managment:
                fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildManagement, true);
                break;
            case fcE_GUILD_PART.Request:
                fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildRequest, true);
                break;
            case fcE_GUILD_PART.Ranking:
                fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_GuildUI.p_scGuildRanking.p_DraggablelUI, true);
                break;
            case fcE_GUILD_PART.Shop:
                fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_GuildUI.p_scGuildShop.p_goDragGuildShop, true);
                break;
        }
    }

    void OnDisable()
    {
        // Hides the three list roots whenever this panel is disabled, so no list stays up without
        // it.
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildMember, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildManagement, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildRequest, false);
    }
}
