/*
 * Fills one row of the defense history: the result icon and label, the attacker's level and name,
 * the guild, and up to five heroes. Awake caches the widgets and sets each hero slot to show
 * character info on click, and SetData is then called for each history entry by the drag panel.
 */
using UnityEngine;

public class fcUIM_DarkDungeon_Defense_DragItem : MonoBehaviour
{
    UILabel _lbName;
    UISprite _spGuildMark;
    UILabel _lbGuildName;
    UISprite _spResultIcon;
    UILabel _lbResultLabel;
    fcUIM_Hero_DeckInfo[] _scDeckInfoArray = new fcUIM_Hero_DeckInfo[5];

    // Functions
    void Awake()
    {
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Name", ref _lbName);
        fcUIManager.Instance.FindComponent<UISprite>(gameObject, "GuildIcon", ref _spGuildMark);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "GuildName", ref _lbGuildName);

        var goResultIcon = fcUIManager.Instance.FindRealChild(gameObject, "ResultIcon");
        fcUIManager.Instance.FindComponent<UISprite>(goResultIcon, "Icon", ref _spResultIcon);
        fcUIManager.Instance.FindComponent<UILabel>(goResultIcon, "Label", ref _lbResultLabel);

        UnityEngine.GameObject goDeckInfo = fcUIManager.Instance.FindRealChild(gameObject, "DeckInfo");
        for (int index = 0; index < 5; ++index)
        {
            fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckInfo>(goDeckInfo, "DeckInfo" + (index + 1), ref _scDeckInfoArray[index]);
            _scDeckInfoArray[index].SetClickMode_ShowCharacterInfo();
        }
    }

    // Set.
    public void SetData(IxlaBex.DarkDungeonDeckHistoryInfo data)
    {
        // The win flag picks both the result text and the icon sprite.
        if(data._is_win)
        {
            _lbResultLabel.text = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Defense_Win");
            _spResultIcon.spriteName = "UI_VictoryIcon";
        }
        else
        {
            _lbResultLabel.text = fcGameText.Instance.GetText("UI_Label_DarkDungeon_Defense_Lose");
            _spResultIcon.spriteName = "UI_LoseIcon";
        }

        _lbGuildName.text = fcNetManager.ConvertString(data._guild_info.guild_name);
        // The guild mark is shown only when the converted guild name is not empty.
        if(_lbGuildName.text.Length > 0)
        {
            _spGuildMark.gameObject.SetActive(true);
            fcUIManager.Instance.SetGuildIcon(_spGuildMark, data._guild_info.guild_ranking, data._guild_info.guild_no);
        }
        else
            _spGuildMark.gameObject.SetActive(false);

        // For example, enemy level 20 gives "Lv.20 " followed by the converted nickname.
        _lbName.text = "Lv." + data._enemy_level + " " + fcNetManager.ConvertString(data._nick_name);

        for (int i = 0; i < 5; ++i)
        {
            var info = data._mini_hero_info[i];

            // Empty hero entries are skipped without clearing the slot.
            if (info.IsEmpty)
                continue;

            var scDeck = _scDeckInfoArray[i];
            scDeck.SetData(new fcCharacterObject(new fcCharacterObjectData(info)));
            // No hero in a history row is marked as leader.
            scDeck.SetLeader(false);
        }
    }

}
