/*
 * Drives the mine popup, which offers two carat claims: one that unlocks once the player's
 * next-provide time has passed, and one for carats stored from recommendation points. _Awake
 * caches the widgets and button objects, fills the fixed texts, then calls UpdateTime and SetData.
 * Update calls UpdateTime every frame to refresh the countdown, the point bar and the status
 * texts. UpdateUI swaps each button's sprite and adds or removes a glow effect on it. Event_Click
 * checks the same time and carat conditions before sending a claim request, and Show refreshes the
 * data before it activates the popup.
 */
using System;
using UnityEngine;

public class fcUIM_Main_Mine : fcUIScene
{
    /// <summary>
    /// These are the child names given to AddCompoent, and Event_Click compares the clicked
    /// object's name against them.
    /// </summary>
    const string strBtnRecommend_Carats = "Recommend_Carats";
    const string strBtnArmon_Carats = "Armon_Carats";
    const string strBtnCloseButton = "CloseButton";
    /// <summary>
    /// 이펙트 오브젝트
    /// </summary>
    fcEffectObject _scEffect;
    /// <summary>
    /// Glow on the recommend button, paired with _scEffect on the time-gated button; each is null
    /// while its button shows no effect.
    /// </summary>
    fcEffectObject _scEffect2;
    /// <summary>
    /// "각성한 인정" 타이틀
    /// </summary>
    UILabel _scArmonTitle;
    /// <summary>
    ///  각성한 인정 설명
    /// </summary>
    UILabel _scArmonDesc;
    /// <summary>
    ///  각성한 인정 버튼의 효과 남은 시간
    /// </summary>
    UILabel _scArmonTime;

    /// <summary>
    /// "남은 홀린 땀방울" 타이틀
    /// </summary>
    UILabel _scRecommendTitle;
    /// <summary>
    ///  남은 홀린 땀방울 설명
    /// </summary>
    UILabel _scRecommendDesc;
    /// <summary>
    ///  남은 홀린 땀방울 수량
    /// </summary>
    UILabel _scRecommendTime;
    /// <summary>
    ///  광산 설명
    /// </summary>
    UILabel _scDesc;
    /// <summary>
    ///  현재 인정 보관함
    /// </summary>
    UILabel _scRewardCarat;
    /// <summary>
    ///  초대인원에 따른 포인트 설명
    /// </summary>
    UILabel _scPointDesc;
    /// <summary>
    /// 각성한 인정 버튼
    /// </summary>
    GameObject _goBtnArmonCarat;
    /// <summary>
    /// 남은 홀린 땀방울 버튼
    /// </summary>
    GameObject _goBtnRecommendCarat;
    /// <summary>
    /// 포인트 바
    /// </summary>
    UISprite _scPointBar;
    /// <summary>
    /// 포인트 비율
    /// </summary>
    UILabel _scRate;
    /// <summary>
    /// 인정받기 버튼 스프라이트
    /// </summary>
    UISprite _spArmonCarat;
    #region 유니티 function

    #endregion

    #region public function
    /// <summary>
    /// 초기화
    /// </summary>
    protected override void _Awake()
    {
        // 닫기
        fcUIEventButtonClick.AddCompoent(gameObject, strBtnCloseButton);

        // AddCompoent returns the button object, which is kept so that UpdateUI can swap its
        // sprite and attach effects to it.
        _goBtnArmonCarat = fcUIEventButtonClick.AddCompoent(gameObject, strBtnArmon_Carats);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goBtnArmonCarat, "Background", ref _spArmonCarat);

        // 남은 홀린 땀방울 버튼
        _goBtnRecommendCarat = fcUIEventButtonClick.AddCompoent(gameObject, strBtnRecommend_Carats);

        // "각성한 인정" 타이틀
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_ArmonTitle", ref _scArmonTitle);
        _scArmonTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_ArmonTitle");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_ArmonDesc", ref _scArmonDesc);
        _scArmonDesc.text = string.Empty;
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Armon_Label", ref _scArmonTime);
        _scArmonTime.text = string.Empty;

        // "남은 홀린 땀방울" 타이틀
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_RecommendTitle", ref _scRecommendTitle);
        _scRecommendTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_RecommendTitle");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_RecommendDesc", ref _scRecommendDesc);
        _scRecommendDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Mining_Message");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Recommend_Label", ref _scRecommendTime);
        _scRecommendTime.text = string.Empty;

        string strText = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Desc");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Desc", ref _scDesc);
        // {Value} is replaced with the configured maximum number of carats the mine can hold.
        _scDesc.text = strText.Replace("{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMineMaxCarat.ToString());
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Carat", ref _scRewardCarat);

        strText = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_PointDesc");
        // This label's text is filled in by SetData, which substitutes the invite count.
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_RecommenderDesc", ref _scPointDesc);

        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Foreground", ref _scPointBar);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Rate", ref _scRate);

        // Progress toward the next invite reward is the remainder: with 250 points and 100 per
        // reward this shows "50 / 100".
        int iValue = (fcSingleton<fcPlayerInfo>.Instance.m_iMinePoint % fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat);

        _scRate.text = iValue.ToString() + " / " + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat.ToString();

        // UpdateTime and SetData write to the widgets cached above, so they must come after every
        // lookup.
        UpdateTime();
        SetData();
    }

    protected override void _ChangeScene(int iPart)
    {

    }

    private void Event_Click(string strObjectName)
    {
        if (strBtnRecommend_Carats == strObjectName) // "남은 홀린 땀방울" 받기
        {
            // With nothing stored, the hint message is shown instead of sending a request.
            if (fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat <= 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Mining_Message"),
                                                          fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ReceiveRecommendMineCaratReq();
        }
        else if (strBtnArmon_Carats == strObjectName) // "각성한 인정" 받기
        {

            // The request is sent only once the next-provide time has been reached; before that,
            // the player gets a message.
            if (fcSingleton<fcPlayerInfo>.Instance.m_dtNextProvideCarat <= System.DateTime.Now)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ReceiveCaratReq();
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Message_Give_Carat"),
                                                            fcE_MESSAGEBOX_TYPE.OK, null);
            }
        }
        else if (strBtnCloseButton == strObjectName)
        {
            Show(false);
        }
    }
    /// <summary>
    /// Makes two separate checks, one per button. A ready button gets the UI_Carats2_BTUp sprite
    /// and one effect; a button that is not ready gets UI_Carats3_BTUp and loses its effect. The
    /// null checks stop repeated calls from stacking effects.
    /// </summary>
    public void UpdateUI()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.m_dtNextProvideCarat <= System.DateTime.Now)
        {
            SpriteChange(_goBtnArmonCarat, "UI_Carats2_BTUp");
            if (_scEffect == null)
            {
                _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIProvideCarat, _goBtnArmonCarat);
                _scEffect.gameObject.transform.localPosition = new Vector3(0, 0, -3);
            }
        }
        else
        {
            SpriteChange(_goBtnArmonCarat, "UI_Carats3_BTUp");
            if (_scEffect != null)
            {
                GameObject.Destroy(_scEffect.gameObject);
                _scEffect = null;
            }
        }

        if (fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat > 0) 
        {
            SpriteChange(_goBtnRecommendCarat, "UI_Carats2_BTUp");
            if (_scEffect2 == null)
            {
                _scEffect2 = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIProvideCarat, _goBtnRecommendCarat);
                _scEffect2.gameObject.transform.localPosition = new Vector3(0, 0, -3);
            }
        }
        else
        {
            SpriteChange(_goBtnRecommendCarat, "UI_Carats3_BTUp");
            if (_scEffect2 != null)
            {
                GameObject.Destroy(_scEffect2.gameObject);
                _scEffect2 = null;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();
    }

    public void UpdateTime()
    {
        // Time left until the next claim; it turns negative once that time has passed.
        TimeSpan diff = fcSingleton<fcPlayerInfo>.Instance.m_dtNextProvideCarat - System.DateTime.Now;

        // Any negative component counts as past the deadline; for example, 30 seconds late gives
        // Seconds of -30. A difference of exactly zero takes the else branch and shows 0m0s.
        if (diff.Days < 0 || diff.Hours < 0 || diff.Minutes < 0 || diff.Seconds < 0)
        {
            _scArmonTime.text = "00:00";
            _scArmonDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Mining_Complete");
            // This block runs only when no effect exists yet, so the first frame past the deadline
            // creates the effect and calls UpdateUI to switch the sprite. UpdateUI then finds the
            // effect already present and does not add a second one.
            if (_scEffect == null)
            {
                _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIProvideCarat, _goBtnArmonCarat);
                _scEffect.gameObject.transform.localPosition = new Vector3(0, 0, -3);

                UpdateUI();
            }
        }
        else
        {
            // With an hour or more left it shows hours and minutes, so 1:25:40 reads 1h25m;
            // otherwise it shows minutes and seconds, so 0:25:40 reads 25m40s.
            if (diff.Hours > 0)
            {
                _scArmonTime.text = diff.Hours.ToString() + "h" + diff.Minutes.ToString() + "m";
            }
            else
            {
                _scArmonTime.text = diff.Minutes.ToString() + "m" + diff.Seconds.ToString() + "s";
            }
            _scArmonDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Mining_Message");
        }
        // Fill fraction toward the next reward: 250 points at 100 per carat gives 50 / 100 = 0.5.
        // m_iRecommendMinePointPerCarat must be non-zero for the integer remainder below.
        float fValue = (float)(fcSingleton<fcPlayerInfo>.Instance.m_iMinePoint %
                              (float)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat) /
                              (float)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat;

        _scPointBar.fillAmount = fValue;

        // Shows the number of carats stored from recommendations.
        _scRecommendTime.text = fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat.ToString();
                
        int iValue = (fcSingleton<fcPlayerInfo>.Instance.m_iMinePoint % fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat);
        _scRate.text = iValue.ToString() + " / " + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat.ToString();

        // Status text priority: a full store first, then carats waiting, then the cleared state,
        // then the default message. For example, with a maximum of 10 and 10 stored, the max text
        // wins.
        if (fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMineMaxCarat)
        {
            _scRecommendDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Max_Carat");
        }
        else if (fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat > 0)
        {
            _scRecommendDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Mining_Complete");
        }
        else if (fcSingleton<fcPlayerInfo>.Instance.m_bMineClear) //광산 초기화
        {
            // This branch is reached only with no stored carats, and it overwrites the rate text
            // and empties the bar set just above.
            _scRate.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Max_Day");
            _scRecommendDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Max_Day");
            _scPointBar.fillAmount = 0.0f;
        }
        else
        {
            _scRecommendDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_Mining_Message");
        }
    }

    /// <summary>
    /// Destroys both effects when the popup is disabled. The fields keep their references, so the
    /// null checks in UpdateUI and UpdateTime decide whether the effects are created again.
    /// </summary>
    void OnDisable()
    {
        if (_scEffect != null)
        {
            GameObject.Destroy(_scEffect.gameObject);
        }

        if (_scEffect2 != null)
        {
            GameObject.Destroy(_scEffect2.gameObject);
        }
    }
    protected override void _CloseScene()
    {

    }
    /// <summary>
    /// Showing refreshes the texts and button states before activation, so stale values are not
    /// displayed; hiding only deactivates the popup.
    /// </summary>
    public void Show(bool bShow)
    {

        if (bShow)
        {// 업데이트 가능 상태 체크 
            SetData();
            UpdateUI();
        }

        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
    }


    /// <summary>
    /// Uses the first UISprite under the button, returns silently if there is none, and forces
    /// depth 4. It also sets UIButton.normalSprite so the button goes back to the new sprite after
    /// hover or press rather than the old one.
    /// </summary>
    private void SpriteChange(GameObject goBtn, string strSprite)
    {
        UISprite scSprite = goBtn.GetComponentInChildren<UISprite>();
        if (scSprite == null)
        {
            return;
        }

        //버튼 배경을 변경합니다.
        scSprite.spriteName = strSprite;
        scSprite.depth = 4;

        UIButton btn = goBtn.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.normalSprite = strSprite;
        }
    }

    /// <summary>
    /// Fills the invite-count description and the rate text, then calls UpdateUI for the button
    /// states; UpdateTime rewrites the rate text every frame afterwards.
    /// </summary>
    public void SetData()
    {
        string strText = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mine_PointDesc");
        _scPointDesc.text = strText.Replace("{Value}", fcSingleton<fcPlayerInfo>.Instance.m_iRecommandeCnt.ToString());

        int iValue = (fcSingleton<fcPlayerInfo>.Instance.m_iMinePoint % fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat);
        _scRate.text = iValue.ToString() + " / " + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendMinePointPerCarat.ToString();

        UpdateUI();      
    }
    #endregion

    #region private function


    #endregion
}
