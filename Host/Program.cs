// The start of the game: what the engine does when the player starts the app. It registers which
// scene object each scene index creates, loads scene 0 and runs frames, and reads input lines from
// standard input (see README): send, input, wait, screen, echo, quit.
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void RegisterScenes()
    {
        EngineLoop.RegisterScene(0, "StartSceneObject", typeof(fcStartSceneObject));
        EngineLoop.RegisterScene(1, "LoginSceneObject", typeof(fcLoginSceneObject));
        EngineLoop.RegisterScene(2, "MainSceneObject", typeof(fcMainSceneObject));
        EngineLoop.RegisterScene(3, "BattleLoadingSceneObject", typeof(fcBattleLoadingSceneObject));
        EngineLoop.RegisterScene(4, "BattleSceneObject", typeof(fcBattleSceneObject));
        EngineLoop.RegisterScene(5, "MainLoadingSceneObject", typeof(fcMainLoadingSceneObject));
        EngineLoop.RegisterScene(6, "EventSceneObject", typeof(fcEventSceneObject));
        EngineLoop.RegisterScene(7, "TutorialBattleLoadingSceneObject", typeof(fcTutorialBattleLoadingSceneObject));
        EngineLoop.RegisterScene(8, "TutorialBattleSceneObject", typeof(fcTutorialBattleSceneObject));

        // The unwritten prefabs: the objects the code finds in them by name, and the scripts they carry that
        // nothing looks up (they register themselves in Awake), each in a panel of its own (screens hide
        // their parent).
        EngineLoop.RegisterPrefab("GlobalUI", null, typeof(fcGlobalUI));
        var globalUI = new (string, Type)[]
        {
            ("MessageBox", null), ("TutorialUI", null), ("TutorialBox", null), ("TutorialFocus", null), ("UICommon", null),
            ("FrontUIPanel", null), ("FrontUIPanel2", null), ("UITooltip", null), ("UITooltip2", null), ("UITooltipPanel2", null),
            ("InformationPanel", null), ("OptionPanel", null), ("BattleStartMessage", null), ("Popup_Recommendation", null),
            ("FullScreenBG", null), ("Chat", typeof(fcUIC_Chat)), ("FadeInOut", typeof(fcUIC_FadeInOut)),
            ("GameNotifyMessage", typeof(fcUIC_GameNotifyMessage)), ("EffectNotifyMessage", typeof(fcUIC_EffectNotifyMessage)),
            ("Information", typeof(fcUIC_Information)), ("Visit", typeof(fcUIM_VisitPanel)), ("InputUI", typeof(fcUIC_InputUI)),
            ("LevelUpReward", typeof(fcUIC_LevelUpReward)), ("StageRewardMessage", typeof(fcUIC_StageRewardMessage)),
            ("StoryCutScene", typeof(fcUIC_StoryCutScene)), ("BigSale", typeof(fcUIM_Shop_BigSalePanel)),
            ("BonusHero", typeof(fcUIM_Shop_BonusHeroPanel)),
        };
        foreach ((string name, Type script) in globalUI)
            EngineLoop.RegisterPrefab("GlobalUI", name + "Panel/" + name, script);
        // The raid alarm over the lobby (EffectNotifyMessage finds it by name once): GlobalUI's, so it lives on from scene to scene.
        EngineLoop.RegisterPrefab("GlobalUI", "WorldRaidAlarmPanel/WorldRaidAlarm", null);
        // The chat's widgets outside its panel, found by name in every scene.
        foreach (string name in new[] { "ChatPanelToggleButton", "MainOneLineChat", "MainLineChatShowPos", "MainLineChatHidePos", "ChatInput" })
            EngineLoop.RegisterPrefab("GlobalUI", "ChatPanel/" + name, null);
        // The screens each scene's UI prefab holds, found by name through fcUIManager.
        EngineLoop.RegisterPrefab("UI_Login_Root", "UIL_Login", typeof(fcUIL_Login));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Main", typeof(fcUIM_Main));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Shop", typeof(fcUIM_Shop));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_SelectMission", typeof(fcUIM_SelectMission));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Friend", typeof(fcUIM_Friend));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Mail", typeof(fcUIM_Mail));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Visit", typeof(fcUIM_Visit));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Collection", typeof(fcUIM_Collection));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_History", typeof(fcUIM_History));
        // The main scene's screens fcUIManager makes from prefabs of their own (slots 8-10).
        // The guild screen's tabs BTN_GuildRanking and BTN_GuildSearch, and its ranking panel's own buttons of the same names.
        foreach (string name in new[] { "BTN_GuildRanking", "BTN_GuildSearch", "GuildRanking/BTN_GuildRanking", "GuildRanking/BTN_GuildSearch" })
            EngineLoop.RegisterPrefab("UIM_Guild", name, null);
        EngineLoop.RegisterPrefab("UIM_Guild", null, typeof(fcUIM_Guild));
        EngineLoop.RegisterPrefab("Panel_InviteFriendPanel_FaceBook2", null, typeof(fcUIM_Friend_Invite_Facebook));
        EngineLoop.RegisterPrefab("UIHH_Hero_New", null, typeof(fcUIM_Hero));
        EngineLoop.RegisterPrefab("UI_Battle", "UIB_Battle", typeof(fcUIB_Battle));
        EngineLoop.RegisterPrefab("UI_Event", "UIE_Event", typeof(fcUIE_Event));

        // Chat: the chat button's script, which opens and closes the chat panel.
        EngineLoop.RegisterPrefab("GlobalUI", "ChatPanel/ChatPanelToggleButton", typeof(fcUIM_Main_Btn_Chat));
        // Battles: the damage numbers' atlas, kept with GlobalUI from scene to scene; the battle map's spawn
        // points (Spawn_Character: team 1 ours, 2 the enemy, slots 1-5); a character model stands on a capsule collider.
        EngineLoop.RegisterPrefab("GlobalUI", "NumberTexturePanel/NumberTexture", null);
        for (int team = 1; team <= 2; team++)
            for (int slot = 1; slot <= 5; slot++)
                EngineLoop.RegisterPrefab("Spawn_Character", "Spawn_" + team + "_" + slot, typeof(SpawnPoint));
        foreach (string name in new[] { "Hero_Aurelia", "Hero_Garrick", "Hero_Rico", "Hero_Lyra", "Hero_Mina", "Monster_Goblin", "Monster_GoblinChief" })
            EngineLoop.RegisterPrefab(name, null, typeof(CapsuleCollider));

        // Account jobs: the message box's cancel button, whose prefab sets its confirm type to CANCEL
        // (a cancel-only box, such as the login queue's, answers with it).
        EngineLoop.RegisterPrefab("GlobalUI", "MessageBoxPanel/MessageBox/MsgBtnCancel", typeof(MessageBoxCancelButton));
        // The login screen's name panel: its input and its OK button, which carries the script that
        // sends a new name (or the account ID typed to move to a new device).
        EngineLoop.RegisterPrefab("UI_Login_Root", "UIL_Login/Panel_NickName/Input_NickName", null);
        EngineLoop.RegisterPrefab("UI_Login_Root", "UIL_Login/Panel_NickName/OkButton", typeof(fcUIL_Login_NickNameButton));
        // Lobby, achievements and collection: a hero of a collection region's list; the collection's scroll bar;
        // the notices of achievements and quests completed.
        EngineLoop.RegisterPrefab("HeroItem", null, typeof(fcUIM_Collection_DragItem_Hero));
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Collection/CollectionScrollBar", typeof(fcScroll_ListView));
        EngineLoop.RegisterPrefab("GlobalUI", "BattleNotifyPanel/BattleNotify", typeof(fcUIB_Battle_Notify));
        // Heroes and items: the lobby's hero button.
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Main/MainBtnHero", typeof(fcUIM_Main_Btn_Hero));
        // The hero screen's panels carry their scripts in the prefab (they reach fcUIManager.m_HeroUI's other
        // panels as soon as they wake); the hero info's notify arrow sits in a holder of its own, which the
        // info panel copies for the equip slot's arrow.
        foreach ((string name, Type script) in new (string, Type)[] { ("InventoryPanel", typeof(fcUIM_Hero_InventoryPanel)),
            ("AccessoryPanel", typeof(fcUIM_Hero_AccessoryPanel_New)), ("HeroAdvancementPanel", typeof(fcUIM_Hero_AdvancementPanel)) })
            EngineLoop.RegisterPrefab("UIHH_Hero_New", name, script);
        EngineLoop.RegisterPrefab("UIHH_Hero_New", "HeroInfoPanel/EquipArrow/NotifyArrow", null);
        // The dark dungeon's defence tab carries its script in the prefab: the dungeon's Awake finds it and its drag
        // list (DragDefenseList, still shown) before the tab's own Awake, which waits until Show turns the tab on.
        EngineLoop.RegisterPrefab("UI_Main", "UIM_SelectMission/DarkDungeonPanel/DefensePanel", typeof(fcUIM_DarkDungeon_Defense));
        // Mail and friends: the friend search panel's input (its Input_limit field and SearchButton) carries
        // its script, which nothing adds.
        EngineLoop.RegisterPrefab("UI_Main", "UIM_Friend/UIM_SearchFriendPanel/SearchInput", typeof(fcUIM_Friend_Search_Input));
        // Shop: the 30-carat offer's three products and the legend-hero shop's five hero slots.
        EngineLoop.RegisterNumbered("ShopDragItem_", 3);
        EngineLoop.RegisterNumbered("HeroSlot_", 5);
        // Tutorials: the tutorial box's texts, faces and background (its Awake looks them up among its
        // children), and the tutorial UI's own camera (fcUIManager looks for a real child) with its anchor and panels.
        foreach (string name in new[] { "Text_Left", "Text_Right", "Image_Left", "Image_Right", "BackgroundTexture" })
            EngineLoop.RegisterPrefab("GlobalUI", "TutorialBoxPanel/TutorialBox/" + name, null);
        EngineLoop.RegisterPrefab("GlobalUI", "TutorialUIPanel/TutorialUI/Camera", typeof(Camera));
        foreach (string name in new[] { "Anchor", "TutorialControlPanel", "TutorialFocusPanel" })
            EngineLoop.RegisterPrefab("GlobalUI", "TutorialUIPanel/TutorialUI/Camera/" + name, null);
    }

    // The prefab's value of the cancel button's fcUIC_MessageBox_Button._eType.
    class MessageBoxCancelButton : fcUIC_MessageBox_Button
    {
        void Awake() { _eType = fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL; }
    }

    public static int Main(string[] args)
    {
        RegisterScenes();
        EngineLoop.LoadScene(0);

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        int waitFrames = 0;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        long frame = 0;
        while (!EngineLoop.quitRequested)
        {
            while (waitFrames == 0 && lines.TryTake(out string line))
            {
                if (!Command(line.Trim(), ref waitFrames))
                    return Quit();
            }
            if (waitFrames == 0 && lines.IsCompleted)
                return Quit();
            EngineLoop.Frame();
            if (waitFrames > 0)
                waitFrames--;
            // Frames keep the engine's pace (30 a second) so the network and the web have their time.
            frame++;
            int ahead = (int)(frame * 1000 / 30 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
        return Quit();
    }

    // The engine's quit (a `quit` line, the input's end, Application.Quit): OnApplicationQuit to the
    // behaviours, then PlayerPrefs written to disk.
    static int Quit()
    {
        EngineLoop.SendApplicationQuit();
        PlayerPrefs.Save();
        return 0;
    }

    static bool Command(string line, ref int waitFrames)
    {
        if (line.Length == 0 || line.StartsWith("#"))
            return true;
        string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                waitFrames = parts.Length > 1 ? int.Parse(parts[1]) : 1;
                break;
            case "echo":
                Console.WriteLine(parts.Length > 1 ? line.Substring(5) : string.Empty);
                break;
            case "screen":
                s_all = parts.Length > 1 && parts[1] == "all";
                Console.Write(Screen());
                break;
            case "send":
                if (parts.Length < 3) { Console.WriteLine("send <object path> <method> [text]"); break; }
                Send(parts[1], parts[2]);
                break;
            case "facebook":
                // A test's own call, not a user's input: the Facebook stand-in's signed-in user and its
                // friends "id:name,..." (FB.SetTestUser); "facebook" alone: nobody (Login answers cancelled).
                string[] fb = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                FB.SetTestUser(fb.Length > 1 ? fb[1] : null, fb.Length > 2 ? fb[2] : null, fb.Length > 3 ? fb[3].Split(',') : null);
                break;
            case "facebook-link":
                // A test's own call: the link the app was opened from (FB.SetTestDeepLink).
                FB.SetTestDeepLink(parts.Length > 1 ? line.Substring(14).Trim() : null);
                break;
            case "input":
                if (parts.Length < 3) { Console.WriteLine("input <object path> <text>"); break; }
                GameObject target = EngineLoop.FindGameObject(parts[1], false);
                UIInput input = target != null ? target.GetComponent<UIInput>() : null;
                if (input == null) { Console.WriteLine("input: no active input " + parts[1]); break; }
                input.value = parts[2];
                break;
            default:
                Console.WriteLine("commands: send <path> <method> [text] | input <path> <text> | wait <frames> | screen | echo <text> | facebook [id token [friend-id:name,...]] | facebook-link [url] | quit");
                break;
        }
        return true;
    }

    // NGUI's camera delivers OnPress(true), OnPress(false) and OnClick to the touched object, and none of its
    // touch events while the game has turned input off (UICamera.useInput) or to a disabled button; a
    // screen's own handler gets its text argument.
    static readonly string[] TouchEvents = { "OnHover", "OnPress", "OnSelect", "OnClick", "OnDoubleClick", "OnDrag", "OnDrop", "OnScroll", "OnTooltip" };

    static void Send(string path, string rest)
    {
        string[] parts = rest.Split(' ', 2);
        GameObject target = EngineLoop.FindGameObject(path, false);
        if (target == null)
        {
            Console.WriteLine("send: no active object " + path);
            return;
        }
        if (Array.IndexOf(TouchEvents, parts[0]) >= 0 && (!UICamera.useInput || Disabled(target)))
        {
            Console.WriteLine((UICamera.useInput ? "send: disabled button " : "send: input is off, no touch for ") + path);
            return;
        }
        if (parts.Length > 1)
            target.SendMessage(parts[0], parts[1], SendMessageOptions.DontRequireReceiver);
        else if (parts[0] == "OnPress")
        {
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        }
        else
            target.SendMessage(parts[0], SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The active widgets' text (labels, buttons, inputs, sprites' names) in hierarchy order.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.transform.parent == null)
                Write(go.transform, 0, text);
        }
        return text.ToString();
    }

    static bool s_all;

    // NGUI's camera touches enabled colliders only; a placeholder has none, its UIButton.isEnabled stands for it.
    static bool Disabled(GameObject go)
    {
        Collider collider = First(go.GetComponents<Collider>());
        UIButton button = First(go.GetComponents<UIButton>());
        return collider != null ? !collider.enabled : button != null && !button.isEnabled;
    }

    static T First<T>(T[] found) where T : class
    {
        return found.Length > 0 ? found[0] : null;
    }

    static void Write(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeSelf && !s_all)
            return;
        var shown = new StringBuilder();
        // GetComponents: a placeholder's GetComponent would add what is asked for.
        UILabel label = First(t.gameObject.GetComponents<UILabel>());
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) shown.Append(" \"" + label.text + "\"");
        UIInput input = First(t.gameObject.GetComponents<UIInput>());
        if (input != null) shown.Append(" input=\"" + input.value + "\"");
        if (First(t.gameObject.GetComponents<UIButton>()) != null) shown.Append(" [button]");
        if (Disabled(t.gameObject)) shown.Append(" [disabled]");
        UIToggle toggle = First(t.gameObject.GetComponents<UIToggle>());
        if (toggle != null && toggle.value) shown.Append(" [on]");
        UISprite sprite = First(t.gameObject.GetComponents<UISprite>());
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) shown.Append(" sprite=" + sprite.spriteName);
        text.Append(new string(' ', depth * 2)).Append(t.gameObject.activeSelf ? "" : "(off) ").Append(t.name).Append(shown).Append('\n');
        foreach (Transform child in t)
            Write(child, depth + 1, text);
    }
}

/// <summary>A spawn point of the unwritten Spawn_Character prefab: tagged Respawn, with the fcSpawnUnit its
/// name ("Spawn_team_slot") gives, placed along the x axis.</summary>
public class SpawnPoint : MonoBehaviour
{
    void Awake()
    {
        if (GetComponents<fcSpawnUnit>().Length > 0)
            return;
        string[] parts = gameObject.name.Split('_');
        fcSpawnUnit unit = gameObject.AddComponent<fcSpawnUnit>();
        unit.m_iTeam = int.Parse(parts[1]);
        unit.m_iPositionIndex = int.Parse(parts[2]);
        gameObject.tag = "Respawn";
        transform.localPosition = new Vector3(unit.m_iPositionIndex * 2f, 0f, unit.m_iTeam == 1 ? 0f : 10f);
    }
}
