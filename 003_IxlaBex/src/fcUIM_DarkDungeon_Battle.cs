/*
 * Drives the dark dungeon battle screen. It shows the current opponent with five heroes, the
 * player's attack or defense team of five with vitality bars, a four-slot buff shop and a rematch
 * button. Awake looks up every widget once and wires the buttons, whose clicks arrive by name in
 * Event_Click. Show redraws through UpdateUI_Main, UpdateUI_MyDeck and UpdateUI_Buff, which all
 * read fcPlayerInfo. It also requests dungeon info when a defense team is set and the dungeon is
 * not cleared. The public UpdateUI_EnemyInfo takes opponent data from its caller and sets a flag
 * that the next Show reads.
 */
using System.Collections.Generic;

public class fcUIM_DarkDungeon_Battle : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Button names that Event_Click compares against the name it receives, so each must equal the
    /// name its click handler reports.
    /// </summary>
    const string _strDeckChangeLeft = "LeftButton";
    const string _strDeckChangeRight = "RightButton";
    const string _strDefenseTeam = "DefenseHeroBtn";
    const string _strRematching = "RefreshBtn";

    // Enemy.
    UnityEngine.GameObject _goEnemyInfo;
    UILabel _lbEnemyName;
    UILabel _lbEnemyGuildName;
    UISprite _spEnemyGuildMark;
    /// <summary>
    /// Five enemy hero slots, where index i is looked up as child "DeckInfo" + (i + 1) under the
    /// enemy deck panel.
    /// </summary>
    fcUIM_Hero_DeckInfo[] _scEnemyDeckInfoArray = new fcUIM_Hero_DeckInfo[5];
    UnityEngine.GameObject _goEnemyDeck;
    public UnityEngine.GameObject _goRematchingButton;
    /// <summary>
    /// Set by UpdateUI_EnemyInfo so the next Show leaves the rematch button as UpdateUI_EnemyInfo
    /// set it; Show clears the flag again, so only one Show is affected.
    /// </summary>
    bool _skipUpdateRematchingButton = false;

    // MyDeck.
    bool _bIsAttackDeck = true;
    UILabel _lbMyDeckType;
    UnityEngine.GameObject _goDefenseTeamBtn;
    fcUIM_Hero_DeckInfo[] _scMyDeckInfoArray = new fcUIM_Hero_DeckInfo[5];
    /// <summary>
    /// One vitality bar per own hero slot, shown only while the attack team is displayed.
    /// </summary>
    UISlider[] _sdMyDeckVitalityArray = new UISlider[5];

    UnityEngine.GameObject _goSkillHelp;
    UILabel _lbSkillHelp;
    UILabel _lbClearLabel;
    UnityEngine.GameObject _goAttackPartyIcon;
    UnityEngine.GameObject _goDefensePartyIcon;

    // Buff Shop
    UnityEngine.GameObject _goBuffPanel;
    UnityEngine.GameObject _goBuffDisable;
    /// <summary>
    /// One entry per buff type, where slot index i is cast to fcE_DARK_DUNGEON_BUFF_TYPE, so slots
    /// 0 to 3 follow the enum order.
    /// </summary>
    Buff[] _buffArray = new Buff[4];

    // Functions
    void Awake()
    {
        // Functions.Enemy.
        {
            _goEnemyInfo = fcUIManager.Instance.FindRealChild(gameObject, "EnemyInfo");
            fcUIManager.Instance.SetUILabel(_goEnemyInfo, "EnemyDesc", fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_Enemy"));
            fcUIManager.Instance.FindComponent<UILabel>(_goEnemyInfo, "EnemyID", ref _lbEnemyName);
            fcUIManager.Instance.FindComponent<UILabel>(_goEnemyInfo, "GuildName", ref _lbEnemyGuildName);
            fcUIManager.Instance.FindComponent<UISprite>(_goEnemyInfo, "GuildMark", ref _spEnemyGuildMark);

            _goEnemyDeck = fcUIManager.Instance.FindChild(gameObject, "EnemyDeckPanel");
            for (int index = 0; index < 5; ++index)
            {
                // Slot children are numbered from 1, so index 0 looks up "DeckInfo1".
                fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckInfo>(_goEnemyDeck, "DeckInfo" + (index + 1), ref _scEnemyDeckInfoArray[index]);
                _scEnemyDeckInfoArray[index].SetClickMode_ShowSkillToolTip();
            }
        }

        // Functions.Deck.
        {
            UnityEngine.GameObject goParty = fcUIManager.Instance.FindChild(gameObject, "Party");
            UnityEngine.GameObject goDeck = fcUIManager.Instance.FindChild(goParty, "Party");
            _goAttackPartyIcon = fcUIManager.Instance.FindChild(goDeck, "AttackPartyIcon");
            _goDefensePartyIcon = fcUIManager.Instance.FindChild(goDeck, "DefensePartyIcon");
            fcUIManager.Instance.FindComponent<UILabel>(goDeck, "PartyLabel", ref _lbMyDeckType);
            for (int index = 0; index < 5; ++index)
            {
                UnityEngine.GameObject goDeckInfo = fcUIManager.Instance.FindChild(goDeck, "DeckInfo" + (index + 1));
                fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckInfo>(goDeckInfo, "DeckInfo" + (index + 1), ref _scMyDeckInfoArray[index]);
                // Gives each own hero slot a collider so that it can receive clicks.
                NGUITools.AddWidgetCollider(goDeckInfo);

                fcUIManager.Instance.FindComponent<UISlider>(goDeck, "Deck" + (index + 1) + "Vitality", ref _sdMyDeckVitalityArray[index]);
            }
        }

        // Functions.BuffShop.
        {
            _goBuffPanel = fcUIManager.Instance.FindChild(gameObject, "BuffShop");
            fcUIManager.Instance.SetUILabel(_goBuffPanel, "PrevSeasonInfoLabel", fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_BuffShop"));

            _goBuffDisable = fcUIManager.Instance.FindRealChild(_goBuffPanel, "Diable");
            for (int i = 0; i < 4; ++i)
            {
                _buffArray[i] = new Buff();
                var buff = _buffArray[i];

                UnityEngine.GameObject goBuff = fcUIManager.Instance.FindChild(_goBuffPanel, "Buff" + (i + 1));
                fcUIManager.Instance.FindComponent<UILabel>(goBuff, "ItemName", ref buff._lbName);
                fcUIManager.Instance.FindComponent<UILabel>(goBuff, "Price", ref buff._lbPrice);
                fcUIManager.Instance.FindComponent<UIButton>(goBuff, "BuyBtn", ref buff._btBuy);
                // Renames the buttons "BuyBtn0" to "BuyBtn3"; Event_Click maps a click back to its
                // slot by this exact name, so the name and the index must stay in step.
                buff._btBuy.name = "BuyBtn" + i;
                fcUIManager.Instance.FindComponent<UISprite>(goBuff, "DisableBG", ref buff._spDisable);

                // Event.
                fcUIEventButtonClick.AddComponentAndSetReceiver(goBuff, gameObject, buff._btBuy.name);

                // Grade table for this buff type; UpdateUI_Buff indexes it by the player's current
                // grade for this type.
                _buffArray[i]._eventBuffList = fcDataManager.Instance.GetDarkDungeonBuffList((fcE_DARK_DUNGEON_BUFF_TYPE)i);
            }
        }

        // Functions.SkillHelp.
        {
            // Created here but shown by UpdateUI_Main only while no defense team is set.
            _goDefenseTeamBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strDefenseTeam);
            fcUIManager.Instance.SetUILabel(_goDefenseTeamBtn, fcGameText.Instance.GetText("UI_Label_DarkDungeon_DefenseHero"));

            _goSkillHelp = fcUIManager.Instance.FindChild(gameObject, "SkillDescription");
            fcUIManager.Instance.FindComponent<UILabel>(_goSkillHelp, "Label", ref _lbSkillHelp);
            // Default help text; UpdateUI_Main swaps it for a prompt when no defense team is set
            // and restores it once one is.
            _lbSkillHelp.text = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_SkillDesc");

            fcUIManager.Instance.FindComponent<UILabel>(gameObject, "ClearLabel", ref _lbClearLabel);
            _lbClearLabel.text = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_AllClear");
        }


        // Functions.Rematching.
        {
            _goRematchingButton = fcUIEventButtonClick.AddCompoent(gameObject, _strRematching);
            // Hidden until UpdateUI_EnemyInfo reveals it for a player opponent.
            _goRematchingButton.SetActive(false);
        }


        // Event.
        {
            fcUIEventButtonClick.AddCompoent(gameObject, _strDeckChangeLeft);
            fcUIEventButtonClick.AddCompoent(gameObject, _strDeckChangeRight);
        }
    }

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);

        if (bShow)
        {
            // A plain Show hides the rematch button. After UpdateUI_EnemyInfo the button keeps its
            // state unless the dungeon is all clear. Example: a player opponent arrives, so the
            // button is on and the flag is true; the next Show keeps it on and clears the flag,
            // and the Show after that hides it.
            if(_skipUpdateRematchingButton == false || fcPlayerInfo.Instance.p_bDarkDungeonAllClear)
                _goRematchingButton.SetActive(false);
            _skipUpdateRematchingButton = false;

            // 방어팀이 설정되어 있고 아직 모두 클리어하지 않았으면 던전 정보를 요청.
            if (fcPlayerInfo.Instance.m_bDarkDungeonDefenseTeamSetted && fcPlayerInfo.Instance.p_bDarkDungeonAllClear == false)
                fcNetManager.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonInfoReq(false);

            // Runs after the info request is sent, so it draws from the current fcPlayerInfo
            // state.
            UpdateUI_Main();
            UpdateUI_MyDeck();
            UpdateUI_Buff();
        }
    }

    void Event_Click(string strName)
    {
        // Rematching.
        if (strName == _strRematching)
        {
            string strMessage = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_Rematching");
            // Fills the {Price} placeholder with the rematch gold cost; the request itself is sent
            // by MessageBoxHandle_Rematching only after OK.
            strMessage = strMessage.Replace("{Price}", fcDataManager.Instance.m_OtherData.m_iDarkDungeonRematchingGold.ToString());
            fcUIManager.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_Rematching);

        }
        // Left, Right.
        else if (strName == _strDeckChangeLeft || strName == _strDeckChangeRight)
        {
            _bIsAttackDeck = !_bIsAttackDeck;
            UpdateUI_MyDeck();
        }

        else if (strName == _strDefenseTeam)
        {
            // Opens the ready scene in defense-hero mode so that the defense team can be chosen.
            fcUIManager.Instance.ChangeScene((int)fcE_SCENE_INDEX.READY, (int)fcE_HERO_PART.DarkDungeonDefense);
        }

        // Buff.
        else
        {
            // Maps "BuyBtnN" back to slot N; a name that matches no slot does nothing.
            for (int i = 0; i < 4; ++i)
            {
                if (strName == "BuyBtn"+i)
                {
                    var buff = _buffArray[i];
                    // Charges the m_Param2 of the entry at the grade UpdateUI_Buff last stored,
                    // the same value shown as the price; the buy request is sent only if the gold
                    // check passes.
                    if (false == fcPaymentConfirm.CheckGold(buff._eventBuffList[buff._grade].m_Param2) )
                        return;

                    // Sends only the buff type; the grade is not part of the request.
                    fcNetManager.Instance.m_PacketHandler_DarkDungeon.SetDarkDungeonBuffReq((fcE_DARK_DUNGEON_BUFF_TYPE)i);
                    break;
                }
            }

            return;
        }
    }

    /// <summary>
    /// Picks one of four exclusive states in priority order: all clear, season end, no defense
    /// team, ready to fight. All clear wins even when the season has also ended.
    /// </summary>
    public void UpdateUI_Main()
    {
        //! 클리어.
        if(fcPlayerInfo.Instance.p_bDarkDungeonAllClear)
        {
            _lbClearLabel.gameObject.SetActive(true);

            _goEnemyInfo.SetActive(false);
            _goEnemyDeck.SetActive(false);
            _goDefenseTeamBtn.SetActive(false);
            _goSkillHelp.SetActive(false);
        }

        //! 시즌 종료.
        else if (fcPlayerInfo.Instance.p_bDarkDungeonSeasonEnd)
        {
            // At season end everything is hidden, including the clear label.
            _lbClearLabel.gameObject.SetActive(false);

            _goEnemyInfo.SetActive(false);
            _goEnemyDeck.SetActive(false);
            _goDefenseTeamBtn.SetActive(false);
            _goSkillHelp.SetActive(false);
        }

        //! 방어팀 미설정.
        else if(fcPlayerInfo.Instance.m_bDarkDungeonDefenseTeamSetted == false)
        {
            _lbClearLabel.gameObject.SetActive(false);

            _goEnemyInfo.SetActive(false);
            _goEnemyDeck.SetActive(false);
            _goDefenseTeamBtn.SetActive(true);
            // Reuses the help label to prompt for a defense team.
            _lbSkillHelp.text = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_NeedSetDefenseTeam");
            _goSkillHelp.SetActive(true);
        }
            
        //! 방어팀 세팅 완료.
        else
        {
            _lbClearLabel.gameObject.SetActive(false);

            _goEnemyInfo.SetActive(true);
            _goEnemyDeck.SetActive(true);
            _goDefenseTeamBtn.SetActive(false);
            _lbSkillHelp.text = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Battle_SkillDesc");
            _goSkillHelp.SetActive(true);
        }
    }

    public void UpdateUI_EnemyInfo(int playerLevel, IxlaBex.MiniGuildInfo guildInfo, string nickName, ushort nameKey, ulong leaderID, IxlaBex.MiniHeroInfo[] miniHeroInfoArray)
    {
        // A rematch is offered only against player opponents and never against a monster group.
        _goRematchingButton.SetActive(fcPlayerInfo.Instance.p_bDarkDungeonEnemyIsMonster == false);
        _skipUpdateRematchingButton = true;

        // Name.
        if (fcPlayerInfo.Instance.p_bDarkDungeonEnemyIsMonster)
        {
            _lbEnemyGuildName.gameObject.SetActive(false);
            _spEnemyGuildMark.gameObject.SetActive(false);
            _lbEnemyName.text = fcGameText.Instance.GetText("RewardType_MonsterGroup");
        }

        // Guild.
        else
        {
            _lbEnemyGuildName.gameObject.SetActive(true);

            // If nameKey is 0, the real level and nickname are shown, for example level 35 gives
            // "Lv.35 " followed by the nickname. Any other value picks a random-name text with the
            // key shifted down by one, so nameKey 1 reads
            // "UI_Label_DarkDungeon_PlayerRandomName_0".
            _lbEnemyName.text = nameKey == 0 ?
                        "Lv." + playerLevel + " " + nickName :
                        fcGameText.Instance.GetText("UI_Label_DarkDungeon_PlayerRandomName_" + (nameKey - 1));

            _lbEnemyGuildName.text = fcNetManager.ConvertString(guildInfo.guild_name);
            // The guild mark is shown only when the converted guild name is not empty.
            if (_lbEnemyGuildName.text.Length > 0)
            {
                _spEnemyGuildMark.gameObject.SetActive(true);
                fcUIManager.Instance.SetGuildIcon(_spEnemyGuildMark, guildInfo.guild_ranking, guildInfo.guild_no);
            }
            else
                _spEnemyGuildMark.gameObject.SetActive(false);
        }


        // Deck set.
        for (int i = 0; i < 5; ++i)
        {
            // Reads exactly five entries; a _key of 0 or less marks an empty slot, which is
            // cleared with null.
            var info = miniHeroInfoArray[i];
            if (info._key > 0)
            {
                fcCharacterObject characterObject = new fcCharacterObject(new fcCharacterObjectData(info));
                fcUIM_Hero_DeckInfo deck = _scEnemyDeckInfoArray[i];
                deck.SetData(characterObject);
                // Because leaderID must be above 0, an unset leader never matches a hero.
                deck.SetLeader(leaderID > 0 && leaderID == characterObject.p_iUid);
            }
            else
                _scEnemyDeckInfoArray[i].SetData(null);
        }
    }

    public void UpdateUI_MyDeck()
    {
        // Both teams share the same five slots, and this flag decides which one fills them.
        fcTeam team = _bIsAttackDeck ? fcPlayerInfo.Instance.m_DarkDungeonAttackTeam : fcPlayerInfo.Instance.m_DarkDungeonDefenseTeam;

        _goAttackPartyIcon.SetActive(_bIsAttackDeck);
        _goDefensePartyIcon.SetActive(_bIsAttackDeck == false);
        _lbMyDeckType.text = fcGameText.Instance.GetText(_bIsAttackDeck ? "UI_Label_DarkDungeon_Battle_AttackParty" : "UI_Label_DarkDungeon_Battle_DefenseParty");

        for (int i = 0; i < 5; ++i)
        {
            // The click mode is set on every redraw because the same slots serve both teams.
            if (_bIsAttackDeck)
                _scMyDeckInfoArray[i].SetClickMode_DarkDungeonMainAttack();
            else
                _scMyDeckInfoArray[i].SetClickMode_DarkDungeonMainDefense();
     
            fcCharacterObject characterObject = team.GetCharacter(i);
            _scMyDeckInfoArray[i].SetData(characterObject);
            if (characterObject != null)
            {
                // A hero is greyed out when dead or needing rest, but only on the attack team;
                // defense heroes are never greyed and never show vitality.
                _sdMyDeckVitalityArray[i].gameObject.SetActive(_bIsAttackDeck == true);
                _sdMyDeckVitalityArray[i].value = characterObject.p_fDarkDungeonVitalityRate;
                _scMyDeckInfoArray[i].SetShowDisable(_bIsAttackDeck == true && (characterObject.p_bDarkDungeonDead == true || characterObject.p_bDarkDungeonVitalityNeedRest == true));
            }
            else
            {
                _sdMyDeckVitalityArray[i].gameObject.SetActive(false);
                _scMyDeckInfoArray[i].SetShowDisable(false);
            }
        }
    }

    public void UpdateUI_Buff()
    {
        // Buff active.
        if (fcPlayerInfo.Instance.p_bDarkDungeonCanStartBattle)
        {
            _goBuffDisable.SetActive(false);
            for(int i = 0; i < 4; ++i)
            {
                fcE_DARK_DUNGEON_BUFF_TYPE Type = (fcE_DARK_DUNGEON_BUFF_TYPE)i;
                ushort grade = fcPlayerInfo.Instance.p_DarkDungeonBuffGrade[i];

                var buff = _buffArray[i];

                // A grade at or past the list length means the buff is maxed, so the last entry is
                // shown and buying is disabled. With 5 entries, grade 5 shows entry 4 disabled,
                // while grade 2 shows entry 2 enabled.
                bool bMax = buff._eventBuffList.Count <= grade;
                fcDataInfoEventBuff eventData = buff._eventBuffList[bMax == true ? buff._eventBuffList.Count-1 : grade];
                bool bEnable = bMax == false;

                // Stored so that Event_Click checks the price of the same entry drawn here.
                buff._grade = grade;
                // The enum name serves as the text key, and m_Param1 is appended as a percent, so
                // 10 reads " +10%".
                buff._lbName.text = fcGameText.Instance.GetText(Type.ToString()) + " +" + eventData.m_Param1 + "%";
                buff._lbPrice.text = fcGAME_TYPE.ConvertNumberToString(eventData.m_Param2);
                buff._btBuy.isEnabled = bEnable;
                buff._spDisable.gameObject.SetActive(bEnable == false);
            }
        }

        // Buff non-active.
        else
        {
            _goBuffDisable.SetActive(true);
            for (int i = 0; i < 4; ++i)
            {
                fcE_DARK_DUNGEON_BUFF_TYPE Type = (fcE_DARK_DUNGEON_BUFF_TYPE)i;

                var buff = _buffArray[i];

                // Always draws the first entry, so each list must hold at least one.
                var eventData = buff._eventBuffList[0];
                bool bEnable = false;

                // Reset so the stored grade matches the grade-0 entry on display.
                buff._grade = 0;
                buff._lbName.text = fcGameText.Instance.GetText(Type.ToString()) + " +" + eventData.m_Param1 + "%";
                buff._lbPrice.text = fcGAME_TYPE.ConvertNumberToString(eventData.m_Param2);
                buff._btBuy.isEnabled = bEnable;
                buff._spDisable.gameObject.SetActive(bEnable == false);
            }
        }
    }

    void MessageBoxHandle_Rematching(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            // Gold is checked again at confirm time, and then info is requested with true, unlike
            // the false request made by Show.
            if (false == fcPaymentConfirm.CheckGold(fcDataManager.Instance.m_OtherData.m_iDarkDungeonRematchingGold))
                return;

            fcNetManager.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonInfoReq(true);
        }
    }

    /// <summary>
    /// Widgets and grade table for one buff shop slot, plus the grade it last drew.
    /// </summary>
    class Buff
    {
        public UILabel _lbName;
        public UILabel _lbPrice;
        public UIButton _btBuy;
        public UISprite _spDisable;
        public List<fcDataInfoEventBuff> _eventBuffList = new List<fcDataInfoEventBuff>();
        public int _grade;
    }
}
