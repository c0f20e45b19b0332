/*
 * Drives the mission clear-history popup. It ties a scrolling list, placed elsewhere in the scene,
 * to this popup's frame, shows or hides both together, and asks the server for a mission's clear
 * history when shown. SetDragPanel does a lazy one-time setup, and Show calls it again while the
 * list root is still missing. Show clears old rows and sends the request, and UpdateUI_History
 * hands the received list to the drag panel, which builds the rows. The close button routes back
 * through Show(false).
 */
using UnityEngine;
using System.Collections.Generic;
using IxlaBex;

public class fcUIM_Mission_History : MonoBehaviour
{
    /// <summary>
    /// Script on the list root's DragUIPanel child. It stays null until SetDragPanel finishes
    /// setup, so Show checks it before use.
    /// </summary>
    private fcUIM_Mission_History_DragPanel _scDragPanel = null;

    private GameObject _goDrag = null;

    private GameObject _goParent = null;

    private const string _strClose = "EventCloseButton";
//////////////////////////////////////////////////////////////////////////

    public void SetDragPanel()
    {
        // Setup only runs in scene index 2. Elsewhere it returns with both references null, and
        // Show then only toggles this popup and sends its request.
        if(Application.loadedLevel != 2)
        {
            return;
        }
    	if(_goDrag == null)
    	{
    		// The list is found by name anywhere in the scene, not under this popup, and cached so
    		// later calls skip the search.
    		_goDrag = GameObject.Find("DragNormalMissionHistory");
        	if(_goDrag == null)
        	{
                fcDebug.LogError("Failed find DragNormalMissionHistory");
                return;
        	}
        }
    	// This block runs once per component: after it, _scDragPanel is set and the block is
    	// skipped.
    	if(_scDragPanel == null)
    	{
            fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Mission_History_DragPanel>(_goDrag, "DragUIPanel", ref _scDragPanel, true);
            _scDragPanel.m_DragUI=_goDrag;
            UIAnchor _Scrolluianchor = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragAnchor").GetComponent<UIAnchor>();
            // The list is anchored to the camera under the UIMessageBox root rather than to a
            // camera under this popup's parent.
            UICamera _Widgetuicamera= fcSingleton<fcUIManager>.Instance.FindChild(GameObject.Find("UIMessageBox"), "Camera").GetComponent<UICamera>();
            _Scrolluianchor.uiCamera= _Widgetuicamera.GetComponent<Camera>();

            GameObject viewport = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragCam");
            var ScrollViewport = viewport.GetComponent<UIViewport>();
            var uicamera = viewport.GetComponent<UICamera>();
            // The list camera gets a depth one above the message-box camera, so Unity renders it
            // after, and over, that camera.
            uicamera.GetComponent<Camera>().depth = _Widgetuicamera.GetComponent<Camera>().depth +1;       //for交錯
            uicamera.enabled = true;
            ScrollViewport.sourceCamera = _Widgetuicamera.GetComponent<Camera>();
            // The viewport clips the list to the rectangle between this popup's LT and RB markers,
            // so the list fills the popup's frame.
            ScrollViewport.topLeft = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LT").transform;
            ScrollViewport.bottomRight = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "RB").transform;

            // The root starts hidden, and Show turns it on together with the popup.
            _goDrag.SetActive(false);

            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_NormalDungeon_History_Title"));

            fcUIEventButtonClick.AddCompoent(this.gameObject, _strClose);
        }
    }

    void Awake()
    {
        _goParent = this.gameObject.transform.parent.gameObject;
        if (null == _goDrag)
        {
            SetDragPanel();
        }
    }

    public void Show(bool bShow, int mapKey = 0, int mission = 0)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, bShow);

        if (null == _goDrag)
        {
            SetDragPanel();
        }
        if (null != _scDragPanel)
        {
            // Old rows are cleared on both show and hide, so a reopened popup does not show the
            // previous mission's history while the new request is pending.
            _scDragPanel.AllDeleteItem();
			_scDragPanel.gameObject.SetActive(bShow);
        }
        if (null != _goDrag)
        {
            _goDrag.SetActive(bShow);
        }

        if (bShow)
        {
            // mapKey selects the planet entry. With no such entry, for example the default 0 if
            // that key is absent, the popup stays open but nothing is requested.
            fcDataInfoPlanet info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(mapKey, fcE_DATAINFO_TYPE.Planet);
            if (null == info)
            {
                fcDebug.LogError ("fcUIM_Mission_History : not found planetData. key(" + mapKey.ToString() + ")");
                return;
            }

            // The request carries the planet's mission grade and continent index plus the mission
            // number. Rows appear only once a list reaches UpdateUI_History.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_NormalClearHistoryInfoReq((int)info.m_eMissionGrade, info.m_iContinentIndex, mission);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.CloseTooltip2();
        }
    }

    public void UpdateUI_History(ref List<IxlaBex.NormalClearHistoryInfo> lstNormalClearHistoryInfo)
    {
        _scDragPanel.UpdateUI_History(ref lstNormalClearHistoryInfo);
    }

    /// <summary>
    /// Receives button names. Only _strClose, the button registered in SetDragPanel, is acted on.
    /// </summary>
    private void Event_Click(string strName)
    {
        if(strName == _strClose)
        {
            Show(false);
        }
    }
}
