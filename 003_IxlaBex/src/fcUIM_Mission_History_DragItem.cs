/*
 * Fills one row of the mission clear-history list: the player's name, guild name and mark, and up
 * to DUNGEON_MONSTER_MAX_NUM hero slots. Awake caches the row's widgets and sets each hero slot to
 * show character info on click. SetData then copies one NormalClearHistoryInfo into those cached
 * widgets.
 */
using UnityEngine;
using IxlaBex;

public class fcUIM_Mission_History_DragItem : MonoBehaviour
{
    private UILabel _lbName;
    private UISprite _spGuildMark;
    private UILabel _lbGuildName;

    private UISprite _spResultIcon;
    private UILabel _lbResultLabel;

    /// <summary>
    /// One entry per deck slot, matched to children named DeckInfo1 up to
    /// DeckInfo{DUNGEON_MONSTER_MAX_NUM}.
    /// </summary>
    private fcUIM_Hero_DeckInfo[] _scDeckInfoArray = new fcUIM_Hero_DeckInfo[Definitions.DUNGEON_MONSTER_MAX_NUM];
//////////////////////////////////////////////////////////////////////////

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Name", ref _lbName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "GuildIcon", ref _spGuildMark);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "GuildName", ref _lbGuildName);

        GameObject goResultIcon = fcSingleton<fcUIManager>.Instance.FindRealChild(this.gameObject, "ResultIcon");
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goResultIcon, "Icon", ref _spResultIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goResultIcon, "Label", ref _lbResultLabel);

        GameObject deckInfo = fcSingleton<fcUIManager>.Instance.FindRealChild(this.gameObject, "DeckInfo");

        for (int i = 0; i < Definitions.DUNGEON_MONSTER_MAX_NUM; ++i)
        {
            fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(deckInfo, "DeckInfo" + (i + 1), ref _scDeckInfoArray[i]);
            // Clicking a slot shows the character's info, with p_FrontUI2 passed as the layer for
            // its custom depth.
            _scDeckInfoArray[i].SetClickMode_ShowCharacterInfoCustomDepth(fcSingleton<fcUIManager>.Instance.p_FrontUI2, true);
        }

		// The result icon and label are hidden here, and SetData never shows them.
		_spResultIcon.gameObject.SetActive(false);
		_lbResultLabel.gameObject.SetActive(false);
    }

    public void SetData(IxlaBex.NormalClearHistoryInfo data)
    {
        // An empty converted guild name hides the mark. Otherwise the mark is drawn from the
        // guild's ranking and number.
        _lbGuildName.text = fcNetManager.ConvertString (data._mini_guild_info.guild_name);
        if (0 < _lbGuildName.text.Length)
        {
            _spGuildMark.gameObject.SetActive(true);
            fcSingleton<fcUIManager>.Instance.SetGuildIcon(_spGuildMark, data._mini_guild_info.guild_ranking, data._mini_guild_info.guild_no);
        }
        else
        {
            _spGuildMark.gameObject.SetActive(false);
        }
        _lbName.text = fcNetManager.ConvertString(data._name);

        // Reads exactly DUNGEON_MONSTER_MAX_NUM entries of _mini_hero_info, so that array must be
        // at least that long. Entry i of the record fills deck slot i.
        for (int i = 0; i < Definitions.DUNGEON_MONSTER_MAX_NUM; ++i)
        {
            MiniHeroInfo info = data._mini_hero_info[i];

            // An empty entry, or a key with no Character data entry, is skipped, and that deck
            // slot keeps whatever it held before.
            if(info.IsEmpty)
                continue;

            fcDataInfoCharacter pDataInfoCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(info._key, fcE_DATAINFO_TYPE.Character); 
            if (null == pDataInfoCharacter)
                continue;

            fcUIM_Hero_DeckInfo scHeroInfo = _scDeckInfoArray[i];
            scHeroInfo.SetData(new fcCharacterObject( new fcCharacterObjectData(info)));
            // History heroes are never drawn as leader.
            scHeroInfo.SetLeader(false);
        }
    }
}
