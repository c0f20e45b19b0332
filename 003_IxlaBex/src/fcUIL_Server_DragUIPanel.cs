/*
 * Fills the login UI's scrolling list with "ServerItem" rows and gives each row an fcServerInfo.
 * It clears or selects rows by walking this panel's direct children.
 */
using UnityEngine;

public class fcUIL_Server_DragUIPanel : fcUIDragUIPanel
{
	public			fcUIL_Server_DragUIPanel() : base(){}

	protected override void	_Awake()
	{
		_strPrefab = "ServerItem";
	}

	protected override void _Start()
	{		
		// _Awake is called here as well, so the prefab name is set before the scroll view is
		// looked up.
		_Awake();
		_scScroll = fcUIManager.m_LoginUI.GetComponentInChildren<fcScroll_ListView>();
	}

	protected override void		_AddDragItem(GameObject goAddItem, object data)
	{
		fcUIL_ServerDragItem itemCom = goAddItem.GetComponent<fcUIL_ServerDragItem>();		
		itemCom.SetData((fcServerInfo)data);
	}

	/// <summary>
	/// Closing the UI deletes every row.
	/// </summary>
	protected override void _OnCloseUI()
	{
		AllDeleteItem(true);
	}

    public void OnReleaseSelect()
    {
        foreach (Transform child in transform)
        {
            fcUIL_ServerDragItem itemCom = child.gameObject.GetComponent<fcUIL_ServerDragItem>();
            itemCom.OnReleaseSelect();
        }
    }

    public void OnSelectServer(string strServerName)
    {
        foreach (Transform child in transform)
        {
            fcUIL_ServerDragItem itemCom = child.gameObject.GetComponent<fcUIL_ServerDragItem>();
            itemCom.SelectServer(strServerName);
        }
    }
}
