/*
 * Drives the normal dungeon's last-clear popup. It ties a separately placed scrolling list to this
 * popup's frame, toggles the popup and list together, and requests the dungeon clear history each
 * time it opens. SetDragPanel only locates the list root, first by scene-wide name and then
 * through the mission UI. Awake does the one-time camera and viewport setup, and UpdateUI_History
 * forwards a reply array to the drag panel.
 */
using UnityEngine;
using IxlaBex;

public class fcUIM_NormalDungeon_History : MonoBehaviour
{
    private fcUIM_NormalDungeon_History_DragPanel _scDragPanel = null;

    private GameObject _goDrag = null;

    private const string _strClose = "EventCloseButton";
//////////////////////////////////////////////////////////////////////////

    public void SetDragPanel()
    {
    	// Searched on every call, overwriting any root found before. GameObject.Find only sees
    	// active objects, so the mission UI's stored reference is the fallback.
    	_goDrag = GameObject.Find("DragLastClearList");
        if(_goDrag == null)
        {
            _goDrag = fcUIManager.m_MissionUI.p_goDragNormalDungeonLastCleatList;
        }
    	if(_goDrag == null)
    	{
            fcDebug.LogError("Failed find DragLastClearList");
            return;
    	}
    }

    void Awake()
    {
        if(_goDrag == null)
        {
            SetDragPanel();
        }
        // With no root found, Awake leaves _scDragPanel null, and Show then only toggles this
        // popup and sends its request.
        if(_goDrag == null)
        {
            return;
        }
    	if(_scDragPanel == null)
    	{
            fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_NormalDungeon_History_DragPanel>(_goDrag, "DragUIPanel", ref _scDragPanel, true);
            _scDragPanel.m_DragUI=_goDrag;
            UIAnchor _Scrolluianchor = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragAnchor").GetComponent<UIAnchor>();
            // This list is anchored to the camera under the Main root, and unlike the mission
            // history popup its camera depth is left unchanged.
            UICamera _Widgetuicamera= fcSingleton<fcUIManager>.Instance.FindChild(GameObject.Find("Main"), "Camera").GetComponent<UICamera>();
            _Scrolluianchor.uiCamera= _Widgetuicamera.GetComponent<Camera>();

            GameObject viewport = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragCam");
            var ScrollViewport = viewport.GetComponent<UIViewport>();
            var uicamera = viewport.GetComponent<UICamera>();
            uicamera.enabled = true;
            ScrollViewport.sourceCamera = _Widgetuicamera.GetComponent<Camera>();
            // The list is clipped between this popup's LT and RB markers.
            ScrollViewport.topLeft = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LT").transform;
            ScrollViewport.bottomRight = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "RB").transform;


            // The list root starts hidden until Show(true).
            _goDrag.SetActive(false);

            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_NormalDungeon_History_Title"));

            fcUIEventButtonClick.AddCompoent(this.gameObject, _strClose);
        }
    }

    public void Show(bool bShow)
    {
        this.gameObject.SetActive(bShow);
        if(null != _scDragPanel)
        {
            _scDragPanel.gameObject.SetActive(bShow);
        }
        if(null != _goDrag)
        {
            _goDrag.SetActive(bShow);
        }

        if(bShow)
        {
            // The request takes no arguments. The list fills only when UpdateUI_History receives
            // the reply array.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_DungeonClearHistoryReq();
        }
    }

    public void UpdateUI_History(IxlaBex.DungeonClearHistoryInfo[] historyArray)
    {
        _scDragPanel.UpdateUI_History(historyArray);
    }

    private void Event_Click(string strName)
    {
        if(strName == _strClose)
        {
            Show(false);
        }
    }

}
