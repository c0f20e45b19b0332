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
        EngineLoop.RegisterPrefab("UIM_Guild", null, typeof(fcUIM_Guild));
        EngineLoop.RegisterPrefab("Panel_InviteFriendPanel_FaceBook2", null, typeof(fcUIM_Friend_Invite_Facebook));
        EngineLoop.RegisterPrefab("UIHH_Hero_New", null, typeof(fcUIM_Hero_New));
        EngineLoop.RegisterPrefab("UI_Battle", "UIB_Battle", typeof(fcUIB_Battle));
        EngineLoop.RegisterPrefab("UI_Event", "UIE_Event", typeof(fcUIE_Event));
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
                    return 0;
            }
            if (waitFrames == 0 && lines.IsCompleted)
                return 0;
            EngineLoop.Frame();
            if (waitFrames > 0)
                waitFrames--;
            // Frames keep the engine's pace (30 a second) so the network and the web have their time.
            frame++;
            int ahead = (int)(frame * 1000 / 30 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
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
            case "input":
                if (parts.Length < 3) { Console.WriteLine("input <object path> <text>"); break; }
                GameObject target = GameObject.Find(parts[1]);
                UIInput input = target.GetComponent<UIInput>();
                input.value = parts[2];
                break;
            default:
                Console.WriteLine("commands: send <path> <method> [text] | input <path> <text> | wait <frames> | screen | echo <text> | quit");
                break;
        }
        return true;
    }

    // NGUI's camera delivers OnPress(true), OnPress(false) and OnClick to the touched object; a screen's
    // own handler gets its text argument.
    static void Send(string path, string rest)
    {
        string[] parts = rest.Split(' ', 2);
        GameObject target = GameObject.Find(path);
        if (target == null)
        {
            Console.WriteLine("send: no active object " + path);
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
        if (label != null && !string.IsNullOrEmpty(label.text)) shown.Append(" \"" + label.text + "\"");
        UIInput input = First(t.gameObject.GetComponents<UIInput>());
        if (input != null) shown.Append(" input=\"" + input.value + "\"");
        if (First(t.gameObject.GetComponents<UIButton>()) != null) shown.Append(" [button]");
        UISprite sprite = First(t.gameObject.GetComponents<UISprite>());
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) shown.Append(" sprite=" + sprite.spriteName);
        text.Append(new string(' ', depth * 2)).Append(t.gameObject.activeSelf ? "" : "(off) ").Append(t.name).Append(shown).Append('\n');
        foreach (Transform child in t)
            Write(child, depth + 1, text);
    }
}
