/*
 * Runs the ranking tab. Awake finds a separate scene object, DragDarkRaidRanking, points its
 * anchor and viewport at the Main camera and at this panel's LT and RB corners, then hides it.
 * Show switches this panel, the drag panel and the drag root on or off together. When showing, it
 * clears old rows and asks the server for rank data. The data then arrives in batches through
 * AddRankingData and is sorted and displayed once the batch marked last arrives.
 */
using IxlaBex;
using UnityEngine;

public class fcUIM_DarkRaid_Ranking : MonoBehaviour
{
    fcUIM_DarkRaid_Ranking_DragPanel _scDragPanel;
    GameObject _goDrag;

    #region UI

    #endregion

    #region UI EVENT

    //UI 초기화
    void Awake()
    {
        // The drag root is looked up by global name. If it is missing, Awake returns early and
        // _scDragPanel and _goDrag stay null, and Show tests both before using them.
        _goDrag = GameObject.Find("DragDarkRaidRanking");
        if (_goDrag == null)
        {
            fcDebug.LogError("Failed find DragDarkRaidRanking");
            return;
        }
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkRaid_Ranking_DragPanel>(_goDrag, "DragUIPanel", ref _scDragPanel, true);
        _scDragPanel.m_DragUI = _goDrag;
        UIAnchor Anchor = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragAnchor").GetComponent<UIAnchor>();
        UICamera camera = fcSingleton<fcUIManager>.Instance.FindChild(GameObject.Find("Main"), "Camera").GetComponent<UICamera>();
        // The anchor is positioned with the Main object's UI camera.
        Anchor.uiCamera = camera.GetComponent<Camera>();

        GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragCam");
        UICamera DragCam = goDragCam.GetComponent<UICamera>();
        DragCam.enabled = true;
        // The viewport takes the LT and RB corner transforms of this panel, so the drag camera
        // draws the list inside that rectangle of the source camera.
        UIViewport VP = goDragCam.GetComponent<UIViewport>();
        VP.sourceCamera = camera.GetComponent<Camera>();

        VP.topLeft = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LT").transform;
        VP.bottomRight = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "RB").transform;
        // The drag root stays hidden until Show(true).
        _goDrag.SetActive(false);
    }

    /// <summary>
    /// The drag panel and its root are turned off with this panel so the list does not stay on
    /// screen.
    /// </summary>
    void OnDisable()
    {
        _scDragPanel.gameObject.SetActive(false);
        _goDrag.SetActive(false);
    }

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (null != _scDragPanel)
        {
            _scDragPanel.gameObject.SetActive(bShow);
        }
        if (null != _goDrag)
        {
            _goDrag.SetActive(bShow);
        }

        if (bShow == true)
        {
            // Old rows are cleared before the request because new batches are appended. Without
            // this, a second showing would list every entry twice.
            _scDragPanel.AllDeleteItem(true);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkRaid.GetDarkRaidRankInfoReq();
        }
    }

    public void AddRankingData(DarkRaidRankInfo[] darkRaidRankInfoArray, byte count, bool isLast)
    {
        _scDragPanel.AddRankingData(darkRaidRankInfoArray, count);

        // Only the final batch triggers sorting and display, so partial batches just accumulate.
        if (isLast == true)
        {
            UpdateUI_Ranking();
        }
    }

    public void UpdateUI_Ranking()
    {
        _scDragPanel.UpdateUI_Ranking();
    }

    //버튼눌렀을시
    void Event_Click(string strName)
    {
    }

    #endregion
}
