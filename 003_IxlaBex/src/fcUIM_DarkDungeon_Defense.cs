/*
 * Runs the dark dungeon defense screen: a dark coin counter with a collect button and a scrolling
 * list of past defense battles. Awake finds the scene object "DragDefenseList", points its anchor
 * and viewport at the main UI camera and at this screen's LT and RB markers, then hides it. Show
 * switches the screen, the drag panel and that list together, and requests the defense history
 * when showing. The UpdateUI_ methods fill the coin count and pass the history on to the drag
 * panel.
 */
using UnityEngine;

public class fcUIM_DarkDungeon_Defense : MonoBehaviour
{
    fcUIM_DarkDungeon_Defense_DragPanel _scDragPanel;
    GameObject _goDrag;

    const string _strGetCoin = "CoinRecieveBtn";

    UILabel _lbCoinCount;
    UIButton _btGetCoin;

    // Function.
    public void SetDragPanel()
    {
        // GameObject.Find returns only active objects, so the list must be active when this runs;
        // on failure an error is logged and _goDrag stays null.
        _goDrag = GameObject.Find("DragDefenseList");
        if (null == _goDrag)
        {
            fcDebug.LogError("Failed find DragDefenseList", "None");
            return;
        }
    }

    void Awake()
    {
        // The search runs only if SetDragPanel has not already found the list.
        if (_goDrag == null)
            SetDragPanel();
        fcUIManager.Instance.FindComponent<fcUIM_DarkDungeon_Defense_DragPanel>(_goDrag, "DragUIPanel", ref _scDragPanel , true);
        _scDragPanel.m_DragUI = _goDrag;
        UIAnchor goAnchor = fcUIManager.Instance.FindChild(_goDrag, "DragAnchor").GetComponent<UIAnchor>();
        UICamera goMain = fcUIManager.Instance.FindChild(GameObject.Find("Main"), "Camera").GetComponent<UICamera>();
        goAnchor.uiCamera = goMain.GetComponent<Camera>();

        GameObject goDragCam = fcUIManager.Instance.FindChild(_goDrag, "DragCam");
        UICamera scDragCam = goDragCam.GetComponent<UICamera>();
        scDragCam.enabled = true;
        // The viewport confines the drag list camera to the screen rectangle between this screen's
        // LT and RB children, using the main camera as its source.
        UIViewport scDragViewport = goDragCam.GetComponent<UIViewport>();
        scDragViewport.sourceCamera = goMain.GetComponent<Camera>();
        scDragViewport.topLeft = fcUIManager.Instance.FindChild(gameObject, "LT").transform;
        scDragViewport.bottomRight = fcUIManager.Instance.FindChild(gameObject, "RB").transform;
        // Kept hidden until Show(true) turns it on together with this screen.
        _goDrag.SetActive(false);

        GameObject goButton = null;

        fcUIManager.Instance.SetUILabel(gameObject, "DefenseDesc", fcGameText.Instance.GetText("UI_Label_DarkDungeon_Defense_Desc"));
        fcUIManager.Instance.SetUILabel(gameObject, "DefenseDesc2", fcGameText.Instance.GetText("UI_Label_DarkDungeon_Defense_Desc2"));

        goButton = fcUIManager.Instance.FindRealChild(gameObject, "DarkCoin");
        fcUIManager.Instance.FindComponent<UILabel>(goButton, "Label", ref _lbCoinCount);
        // Reads zero until UpdateUI_Coin sets the count.
        _lbCoinCount.text = "0";

        fcUIManager.Instance.FindComponent<UIButton>(gameObject, _strGetCoin, ref _btGetCoin);
        goButton = fcUIEventButtonClick.AddCompoent(gameObject, _strGetCoin);
        fcUIManager.Instance.SetUILabel(goButton, fcGameText.Instance.GetText("UI_Label_DarkDungeon_Defense_GetCoin"));

        goButton = fcUIManager.Instance.FindChild(gameObject, "Scroll");
        if (goButton != null)
            goButton.SetActive(false);
    }

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);

        if (null != _scDragPanel)
            _scDragPanel.gameObject.SetActive(bShow);

        if (null != _goDrag)
            _goDrag.SetActive(bShow);

        if (bShow)
            fcNetManager.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonDefenceHistoryReq();

    }
    public void UpdateUI_Coin(int defence_coin)
    {
        _lbCoinCount.text = fcGAME_TYPE.ConvertNumberToString(defence_coin);
        // Collecting is possible only with a positive balance; 0 disables the button.
        _btGetCoin.isEnabled = defence_coin > 0;
    }

    public void UpdateUI_CoinClear()
    {
        // Leaves the same state as UpdateUI_Coin(0).
        _lbCoinCount.text = "0";
        _btGetCoin.isEnabled = false;
    }

    public void UpdateUI_History(IxlaBex.DarkDungeonDeckHistoryInfo[] dark_dungeon_deck_history_info)
    {
        _scDragPanel.UpdateUI_History(dark_dungeon_deck_history_info);
    }

    // Event processor.
    void Event_Click(string strName)
    {
        if (strName == _strGetCoin)
            fcNetManager.Instance.m_PacketHandler_DarkDungeon.ReceiveDarkDungeonDefenceCoinReq();
    }

}
