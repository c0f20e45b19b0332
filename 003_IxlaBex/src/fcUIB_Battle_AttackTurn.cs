/*
 * Shows the battle turn order from an array of battle uids. Entry 0 becomes the large
 * current-attacker icon, and up to five of the following entries become icons in a UITable panel.
 * Characters are looked up through the tutorial battle manager during single-play tutorials and
 * through the battle manager otherwise. When the current attacker's uid changes, the queue panel
 * slides from Point2 to Point1. With the user config's m_bTurnList off, UpdateTurn does nothing
 * and SetShow keeps the object hidden.
 */
using UnityEngine;

/// <summary>
/// This is a part of fcUIB_Battle.cs. 
/// </summary>
public class fcUIB_Battle_AttackTurn : MonoBehaviour {
    GameObject _goOrgPrefab;
    GameObject _goAttackerPanel;
    GameObject _goPoint1, _goPoint2;

    /// <summary>
    /// This holds the uid of the character shown as current attacker, and a different uid on the
    /// next update triggers the slide-in tween.
    /// </summary>
    ulong _iCurAttacker = 0;

    GameObject _goAttacker;
    GameObject _goInstAttacker;
    UISprite _scAttackerBG;
    UITable _scTable;
    GameObject _goBackBG;
    
    private void Awake() {
        _goOrgPrefab = fcSingleton<fcResourceManager>.Instance.LoadPrefab("Attacker");

        _goAttackerPanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "AttackerPanel");

        _goPoint1 = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Point1");
        _goPoint2 = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Point2");

        _goAttacker = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "CurAttackerIcon");
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "IconBG", ref _scAttackerBG);

        _scTable = _goAttackerPanel.GetComponent<UITable>();
        _goBackBG = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Sprite");
        fcSingleton<fcUIManager>.Instance.SetActive(_goBackBG, false);
    }
    
    public void UpdateTurn(int[] turnList) {
        // Returning here leaves whatever the previous update built on screen unchanged.
        if(fcSingleton<fcUserConfig>.Instance.m_bTurnList == false) return;

        bool bRefresh = false;
        // set current attacker
        if (turnList.Length > 0) {
            fcCharacterObject co = null;
            if(fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial()) {
                co = fcTutorialBattleManager.Instance.FindCharacterByBattleUid(turnList[0]);
            } else {
                co = fcBattleManager.Instance.FindCharacterByBattleUid(turnList[0]);
            }


            if (co != null) {
                // The same attacker shown again still gets a rebuilt icon but no tween.
                if (_iCurAttacker != co.p_iUid) {
                    bRefresh = true;
                }


                // The previous icon is destroyed first so that only one current-attacker texture
                // sits under the icon node.
                if (_goInstAttacker != null) {
                    Destroy(_goInstAttacker);
                }

                _goInstAttacker = fcSingleton<fcUIManager>.Instance.CreateTexture(_goAttacker, co.p_StrIconTexture + ".png", true);
                UITexture ut = _goInstAttacker.GetComponent<UITexture>();
                ut.color = GetEnableColor(co);
                ut.depth = 3;
                _iCurAttacker = co.p_iUid;

                _scAttackerBG.spriteName = GetTeamSprite(co.p_iTeamID);

                // This sizes the team frame to match the newly created texture.
                fcUIManager.SetWidgetSize(_scAttackerBG.gameObject, _goInstAttacker);
            }
        }

        // clear
        foreach (Transform child in _goAttackerPanel.transform) {
            Destroy(child.gameObject);
        }

        // insert
        UISprite scBG = null;
        // The loop starts at 1 because entry 0 is the current attacker, and the break caps it at
        // indices 1 to 5. A list of 8 shows at most five icons, and fewer if a uid finds no
        // character, since that index is simply skipped.
        for (int i = 1; i < turnList.Length; ++i) {
            if (i > 5) {
                break;
            }
            fcCharacterObject co = null;
            if(fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial()) {
                co = fcTutorialBattleManager.Instance.FindCharacterByBattleUid(turnList[i]);
            } else {
                co = fcBattleManager.Instance.FindCharacterByBattleUid(turnList[i]);
            }

            if (co != null) {
                scBG = null;
                GameObject goInst = Instantiate(_goOrgPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                GameObject goIcon = fcSingleton<fcUIManager>.Instance.FindChild(goInst, "Icon");
                GameObject goTexture = fcSingleton<fcUIManager>.Instance.CreateTexture(goIcon, co.p_StrIconTexture + ".png", true);

                // Assigning transform.parent keeps the world transform, so the local scale is
                // reset to 1 afterwards.
                goInst.transform.parent = _goAttackerPanel.transform;
                goInst.transform.localScale = new Vector3(1, 1, 1);
                UITexture ut = goTexture.GetComponent<UITexture>();
                ut.color = GetEnableColor(co);
                ut.depth = 3;
                scBG = null;
                fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goInst, "IconBG", ref scBG);

                scBG.spriteName = GetTeamSprite(co.p_iTeamID);

            }
        }
        // The table lays out the newly added children again.
        _scTable.repositionNow = true;
        {
            if (bRefresh)
            {
                // The panel is snapped to Point2 so that every change of attacker replays the
                // slide from the same start.
                _goAttackerPanel.transform.localPosition = _goPoint2.transform.localPosition;
                TweenPosition tp = _goAttackerPanel.GetComponent<TweenPosition>();
                // The tween is created once and reused, so its from, to, 0.3 s duration and linear
                // curve are fixed when it is first added.
                if (tp == null)
                {
                    tp = _goAttackerPanel.AddComponent<TweenPosition>();
                    tp.from = _goPoint2.transform.localPosition;
                    tp.to = _goPoint1.transform.localPosition;
                    tp.duration = 0.3f;
                    tp.method = UITweener.Method.Linear;
                }
                tp.ResetToBeginning();
                tp.Play(true);
            }
        }
    }

    string GetTeamSprite(int iTeamIndex) {
        // Team id 1 gets the enemy frame, and every other id gets our frame.
        if(iTeamIndex == 1) {
            return "EnemySkillHeroIconFrame";
        }
        return "OurSkillHeroIconFrame";
    }

    Color GetEnableColor(fcCharacterObject co)
    {
        // The icon is grayed while any of the p_IsStun, p_IsIce or p_IsFear flags is set.
        if (co.p_IsStun || co.p_IsIce || co.p_IsFear)
        {
            return Color.gray;
        }
        else
        {
            return Color.white;
        }
    }

    public void SetShow(bool bShow)
    {
        // bShow is honoured only while the turn list is enabled in the user config.
        if (fcSingleton<fcUserConfig>.Instance.m_bTurnList)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
        }
    }

}
