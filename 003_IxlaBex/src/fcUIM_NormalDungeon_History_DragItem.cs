/*
 * Fills one normal dungeon last-clear row from a DungeonClearHistoryInfo: nickname, guild name and
 * mark, and the hero team. Awake caches the row's widgets and sets each deck slot to show
 * character info on click. SetData then copies one record into those cached widgets.
 */
using UnityEngine;
using IxlaBex;

public class fcUIM_NormalDungeon_History_DragItem : MonoBehaviour
{
    private UILabel _lbName;
    private UISprite _spGuildMark;
    private UILabel _lbGuildName;

    private UISprite _spResultIcon;
    private UILabel _lbResultLabel;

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

        // Deck slots are looked up as DeckInfo1 to DeckInfo{DUNGEON_MONSTER_MAX_NUM} under the
        // DeckInfo child.
        GameObject deckInfo = fcSingleton<fcUIManager>.Instance.FindRealChild(this.gameObject, "DeckInfo");  

        for (int i = 0; i < Definitions.DUNGEON_MONSTER_MAX_NUM; ++i)
        {
            fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(deckInfo, "DeckInfo" + (i + 1), ref _scDeckInfoArray[i]);
            _scDeckInfoArray[i].SetClickMode_ShowCharacterInfo();
        }

		// The result icon and label start hidden, and nothing in this class shows them.
		_spResultIcon.gameObject.SetActive(false);
		_lbResultLabel.gameObject.SetActive(false);
    }

    public void SetData(DungeonClearHistoryInfo data)
    {
        _lbGuildName.text = fcNetManager.ConvertString (data.mini_guild_info.guild_name);
        // The guild mark is shown only when the converted guild name is non-empty, and it is drawn
        // from the guild's ranking and number.
        if (0 < _lbGuildName.text.Length)
        {
            _spGuildMark.gameObject.SetActive(true);
            fcSingleton<fcUIManager>.Instance.SetGuildIcon(_spGuildMark, data.mini_guild_info.guild_ranking, data.mini_guild_info.guild_no);
        }
        else
        {
            _spGuildMark.gameObject.SetActive(false);
        }
        _lbName.text = fcNetManager.ConvertString(data.nick_name);
        
        // mini_hero_info must hold at least DUNGEON_MONSTER_MAX_NUM entries. Entry i fills deck
        // slot i.
        for (int i = 0; i < Definitions.DUNGEON_MONSTER_MAX_NUM; ++i)
        {
            MiniHeroInfo info = data.mini_hero_info[i];

            // An empty entry leaves its slot untouched. Unlike the mission history row, non-empty
            // keys are not checked against Character data first.
            if(info.IsEmpty)
                continue;

            fcUIM_Hero_DeckInfo scHeroInfo = _scDeckInfoArray[i];
            scHeroInfo.SetData(new fcCharacterObject( new fcCharacterObjectData(info)));
            // History heroes are never marked as leader.
            scHeroInfo.SetLeader(false);
        }
    }
}
