/*
 * Holds one battle team of five character slots, together with a skill controller that mirrors
 * them, and applies group operations across the members. SetCharacter, ResetCharacter, Init and
 * DestroyCharacter each update the controller for the same index through SetSkillInfo. They also
 * keep each character's team ID and slot index in step with the slot. Most other methods loop over
 * the five slots, skip empty ones and forward to each character: animation, effects, visibility,
 * state resets and stat rebuilds for leader, event, awakening, dungeon and raid bonuses.
 * CheckMasterHero and CheckGradeHero treat empty slots as passing.
 */
using UnityEngine;

public class fcTeam
{
    public const int       TEAM_OURFORCE = 0;
    public const int       TEAM_ENEMYFORCE = 1;

    int                     _iTeamID                     = -1;

    public bool                m_bAutoBattle                = false;
    /// <summary>
    /// Fixed at five slots. Every loop below hardcodes 5, and the awakening code treats slots 0-1
    /// as the front and 2-4 as the rear.
    /// </summary>
    public fcCharacterObject[]     m_CharacterObjectList        = new fcCharacterObject[5];
    public fcBattleSkillController  m_SkillControl            = new fcBattleSkillController();


    //===================================================//

    public int      p_iTeamID
    {
        get { return this._iTeamID; }
    }

    //===================================================//
    
    public fcTeam(int iTeamID = 0)
    {
        this._iTeamID = iTeamID;
        // The controller starts initialized with true; Init later re-initializes it based on
        // whether this team matches the player's team ID.
        this.m_SkillControl.Init(true);
    }

    public void     Init(int iTeamID)
    {
        //팀 id셋팅
        this._iTeamID = iTeamID;
        // Passes true only when this team's ID equals the player's team ID held by fcPlayerInfo.
        this.m_SkillControl.Init((iTeamID == fcSingleton<fcPlayerInfo>.Instance.m_iTeamID));

        // SetSkillInfo also runs for empty slots, passing null, so every controller slot matches
        // the list after re-initialization.
        for (int i=0;i<5;++i)
        {
            if (this.m_CharacterObjectList[i] != null)
            {
                this.m_CharacterObjectList[i].p_iTeamID = iTeamID;
            }

            this.m_SkillControl.SetSkillInfo(this.m_CharacterObjectList[i], i);
        }
    }
    
    public void     ResetCharacter()
    {
        for (int i=0;i<5;++i)
        {
            if (this.m_CharacterObjectList[i] != null)
            {
                // Marks the character as out of any slot before dropping the reference.
                this.m_CharacterObjectList[i].p_iTeamIndex = -1;
                this.m_CharacterObjectList[i]   = null;
            }
            this.m_SkillControl.SetSkillInfo(null, i);
        }
    }

    public void     SetCharacter(int iIndex, fcCharacterObject co)
    {
        // Passing null clears the slot. A non-null character gets this team's ID and the slot
        // index before it is stored, while a character that was previously in the slot keeps its
        // old index.
        if (co != null)
        {
            co.p_iTeamIndex = iIndex;
            co.p_iTeamID = this._iTeamID;
        }
        
        this.m_CharacterObjectList[iIndex] = co;
        //스킬
        this.m_SkillControl.SetSkillInfo(co, iIndex);
    }

    public fcCharacterObject    GetCharacter(int iIndex)
    {
        // Indexes of five or more give null instead of throwing.
        if (iIndex >= this.m_CharacterObjectList.Length)
            return null;

        return this.m_CharacterObjectList[iIndex];
    }

    public void     DestroyCharacter(bool bOnlyGameObject = false)
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                // Removes the scene object and clears the abnormal list and battle status. With
                // bOnlyGameObject set, the slot reference and skill entry are kept.
                co.DestroyGameObject();
                co.p_AbnormalList.m_AbnormalList.Clear();
                co.m_BattleStatus.Reset();

                if (bOnlyGameObject == false)
                {
                    this.m_CharacterObjectList[i]   = null;
                    this.m_SkillControl.SetSkillInfo(null, i);
                }
            }
        }
    }

    public ulong[]      GetTeamUidList()
    {
        ulong[] iList = new ulong[5];
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            // Empty slots report 0, so the array always has five entries in slot order.
            iList[i] = (co != null) ? co.p_iUid : 0;
        }

        return iList;
    }

    public bool     IsResurrectionHero()
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            // True when any present member is in an alive state other than Alive; empty slots do
            // not count.
            if ((co != null) && (co.p_eAliveState != fcE_HERO_ALIVE_STATE.Alive))
                return true;
        }

        return false;
    }
    
    public void     SetAnimation(string strAniName, string strNextAniName = "", bool bDieObjectPlay = false)
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
            
                // Dead members are skipped unless bDieObjectPlay is set, and members without an
                // animation controller are skipped. Every member gets the same 0.3 argument to
                // Play.
                if ((bDieObjectPlay) || (co.p_bLive))
                {
                    if (co.m_AnimationController != null)
                    {
                        co.m_AnimationController.Play( strAniName, strNextAniName, 0.3f );
                    }
                }
            }
        }
    }

    
    //이펙트
    public void     CreateBattleEffect(fcE_BATTLE_EFFECT effectType, fcE_CHARACTER_EFFECT_POSITION posType = fcE_CHARACTER_EFFECT_POSITION.BasePosition)
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if ((co != null) && (co.p_bLive))
            {
                co.CreateBattleEffect(effectType, posType);
            }
        }
    }

    //캐릭터들 Idle
    public void     InitCharacterState()
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                co.InitState(false);
            }
        }
    }

    public void     ShowObject(bool bShow, bool bDie = false)
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                // With bDie set, only members that are not live change visibility; otherwise every
                // present member does.
                if (bDie)
                {
                    if (co.p_bLive == false)
                        co.ShowRender(bShow);
                }
                else
                {
                    co.ShowRender(bShow);
                }

            }
        }
    }

    public bool     CheckDeck()
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            // True as soon as one slot is filled; an all-empty team gives false.
            if (co != null)
                return true;
        }

        return false;
    }

    public bool     CheckMasterHero()
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                // Any present member below level 30 fails the check, and an empty team passes.
                if (co.p_iLevel < 30)
                    return false;
            }
        }

        return true;
    }

    public bool     CheckGradeHero(fcE_GRADE_TYPE grade)
    {
        // Grades at or below Normal always pass; otherwise every present member needs at least the
        // given grade.
        if ((int)grade <= (int)fcE_GRADE_TYPE.Normal)
            return true;

        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                if ((int)co.p_eGrade < (int)grade)
                    return false;
            }
        }

        return true;
    }

    
    public int      LiveCount()
    {
        int iCount = 0;
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if ((co != null) && (co.p_bLive))
            {
                ++iCount;
            }
        }

        return iCount;
    }

    public int      GetMemberCount()
    {
        int iCount = 0;
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                ++iCount;
            }
        }

        return iCount;
    }

    public void     SetMoveAnimation()
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if ((co != null) && (co.p_bLive))
            {
                if (co.m_AnimationController != null)
                {
                    string strAniName   = "Walk";
                    // Characters without a Walk animation fall back to AttMove.
                    AnimationState animationState = co.m_AnimationController.FindAnimation(strAniName);
                    if (animationState == null)
                    {
                        strAniName   = "AttMove";
                    }
                    co.m_AnimationController.Play(strAniName, string.Empty, 0.3f);
                }
            }
        }
    }

    public bool     InMember(fcCharacterObject coMember)
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            // Compares references, so a null argument returns true whenever any slot is empty.
            if (co == coMember)
                return true;
        }

        return false;
    }
    
    public void     ResetAddBuffStat()
    {
        // Clears each present member's added-buff block; the leader and event updates below add
        // into that same block.
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.m_AddBuffStatus.Reset();
        }
    }
    
    public void     InitStat()
    {
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.InitState(false);
        }
    }
    
    //리더
    public void     UpdateLeaderBuffStat(ulong iLeaderUid)
    {
        // Zero means no leader; since ulong cannot be negative, this check only catches zero.
        if (iLeaderUid <= 0)
            return;
            
        fcCharacterObject leaderCo  = null;
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            if (co.p_iUid != iLeaderUid)
                continue;

            leaderCo = co;
            break;
        }
            
        // A leader UID that is not on this team changes nothing.
        if (leaderCo == null)
            return;

        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            // Every member, the leader included, receives the bonus computed from the leader's
            // character data. The bonus therefore depends on the leader's grade and class, not on
            // the receiver's.
            co.m_AddBuffStatus.SetLeaderStat(leaderCo.p_CharacterData.m_CharacterData);
        }
    }

    //타임어택(이벤트 버프)
    public void     UpdateTimeAttackBuffStat(fcDataInfoEventBuff buff)
    {
        if (buff == null)
            return;

        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.m_AddBuffStatus.SetEventBuffStat(buff);
        }
    }
    
    //각성
    public void     UpdateAwakeningStat()
    {
        // All members are reset first because one member's skill can write into others. Resetting
        // inside the second loop would wipe bonuses that earlier members had already applied.
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.m_AwakenigStates.Reset();
        }

        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            // Each member has up to three awakening skills. The scan stops at the first missing
            // one, so indexes after a gap are ignored, and non-passive skills are skipped.
            for (int i=0;i<3;++i)
            {
                fcDataInfoSkill skill = co.GetAwakeningSkill(i);
                if (skill == null)
                    break;

                if (skill.m_eSkillType != fcE_SKILL_TYPE.Passive)
                    continue;

                // The target type picks the receivers: all members, slots 0-1, slots 2-4, or
                // otherwise only the owner. For example, a rear skill owned by slot 0 reaches
                // slots 2, 3 and 4 but not its owner.
                if (skill.m_eTargetType == fcE_USE_TARGET_TYPE.OurAll)
                {
                    foreach (fcCharacterObject otherCo in this.m_CharacterObjectList)
                    {
                        if (otherCo == null)
                            continue;

                        otherCo.ComputeAwakeningStat(skill);
                    }
                }
                else if (skill.m_eTargetType == fcE_USE_TARGET_TYPE.OurFrontAll)
                {
                    for (int j=0;j<2;++j)
                    {
                        fcCharacterObject otherCo    = this.m_CharacterObjectList[j];
                        if (otherCo == null)
                            continue;

                        otherCo.ComputeAwakeningStat(skill);
                    }
                }
                else if (skill.m_eTargetType == fcE_USE_TARGET_TYPE.OurRearAll)
                {
                    for (int j=2;j<5;++j)
                    {
                        fcCharacterObject otherCo    = this.m_CharacterObjectList[j];
                        if (otherCo == null)
                            continue;

                        otherCo.ComputeAwakeningStat(skill);
                    }
                }
                else
                {
                    co.ComputeAwakeningStat(skill);
                }
            }
        }
    }

    //토벌전 PC덱
    public void     SetNeedAdjustHpForVsPcDeck()
    {
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.SetNeedAdjustHpForVsPcDeck();
        }
    }
    
    //암흑 던전
    public void     SetNeedAdjustHpForDarkDungeonDeck()
    {
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.SetNeedAdjustHpForDarkDungeonDeck();
        }
    }

    public void     SetNeedAdjustHpForDarkDungeonEnemyDeck()
    {
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.SetNeedAdjustHpForDarkDungeonEnemyDeck();
        }
    }

    //길드 레이드
    public void     SetNeedComputeGuildBossRaidBuffStat()
    {
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;
            
            co.SetNeedComputeGuildBossRaidBuffStat();
        }
    }

    //암흑 던전
    public void     UpdateDarkDungeonStat()
    {
        foreach (fcCharacterObject co in this.m_CharacterObjectList)
        {
            if (co == null)
                continue;

            co.ComputeDarkDungeonStatRate();
        }
    }

    public void     SetTeamIndex()
    {
        for (int i=0;i<5;++i)
        {
            fcCharacterObject co    = this.m_CharacterObjectList[i];
            if (co != null)
            {
                // Resyncs each member's index with its position, which matters after edits that
                // bypass SetCharacter, such as direct writes to the public list.
                co.p_iTeamIndex = i;
            }
        }
    }
    
    public void     ClearCharacterObjectList()
    {
        for (int i=0;i<5;++i)
        {
            // Only drops the references, unlike ResetCharacter: characters keep their team index
            // and the skill controller keeps its entries.
            this.m_CharacterObjectList[i]   = null;
        }
    }
}
