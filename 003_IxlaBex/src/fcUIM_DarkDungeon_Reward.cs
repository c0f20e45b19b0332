/*
 * Runs the dark dungeon reward shop screen. Awake finds a separate drag list object, points its
 * anchor and viewport at the main UI camera and at this screen's LT and RB corner markers, fills
 * the fixed labels, and saves the coin-buy button's four colours. Show turns this screen and the
 * list on or off together. When opening, it clears the list and sends a shop-info request. The
 * UpdateUI methods refresh the coin label from player info and pass rewards, or a sold-out
 * sequence number, to the drag panel. The coin-buy button is greyed by copying the saved disabled
 * colour into every state.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_DarkDungeon_Reward : MonoBehaviour
{
    /// <summary>
    /// Panel component taken from the DragUIPanel child of _goDrag; it stays null when Awake
    /// returns early because no list object was found.
    /// </summary>
    fcUIM_DarkDungeon_Reward_DragPanel	_scDragPanel = null;
	GameObject _goDrag = null;
	
	UILabel     _lbCoinCount;
    UIButton    _btDarkCoinBuy;
    UIButtonScale _scDarkCoinBuyScale;

    /// <summary>
    /// Holds the button's default, hover, pressed and disabled colours at indexes 0 to 3, saved in
    /// Awake before _UpdateButtonDarkCoinBuy can overwrite them.
    /// </summary>
    Color[] _darkCoinBuyButtonColor = new Color[4];
    
    public void SetDragPanel()
    {
        // GameObject.Find only finds active objects, so the mission UI's stored reference is the
        // fallback.
        _goDrag = GameObject.Find("DragDarkShopItemList");
        if (_goDrag == null)
            _goDrag = fcUIManager.m_MissionUI.p_goDragDarkShopItemList; // find failed. Recovery temporal

        if (_goDrag == null)
        {
            // Logs and returns with _goDrag still null, so Awake skips all the list wiring.
            fcDebug.LogError("Failed find DragDarkShopItemList", "None");
            return;
        }
    }
    
	void Awake()
	{
		// The lookup runs only if SetDragPanel has not already assigned the list object.
		if (_goDrag == null)
			SetDragPanel();

        if (_goDrag == null)
            return;


		// Fills _scDragPanel from the DragUIPanel child, then gives that panel a reference back to
		// the list root.
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkDungeon_Reward_DragPanel>(_goDrag, "DragUIPanel", ref _scDragPanel, true);
		_scDragPanel.m_DragUI = _goDrag;
			
		// Anchors the list to the main scene's UI camera so it lines up with this screen.
		UIAnchor anchor = fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragAnchor").GetComponent<UIAnchor>();
		UICamera cam = fcSingleton<fcUIManager>.Instance.FindChild(GameObject.Find("Main"), "Camera").GetComponent<UICamera>(); 
		anchor.uiCamera = cam.GetComponent<Camera>(); 
		
		GameObject _goDragCam =  fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragCam");
		UICamera dragCam = _goDragCam.GetComponent<UICamera>();
		dragCam.enabled = true;
		
		// The viewport limits the drag camera to the rectangle between this screen's LT and RB
		// markers, so list rows only show inside that area.
		UIViewport viewPort = _goDragCam.GetComponent<UIViewport>();
		viewPort.sourceCamera = cam.GetComponent<Camera>();
		viewPort.topLeft = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LT").transform;
		viewPort.bottomRight = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "RB").transform;
		
		// The list stays hidden until Show(true) turns it on.
		_goDrag.SetActive(false);

        GameObject tempObj = null;

        // DarkCoin Desc Label
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "DarkCoinDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Reward_Desc1"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "RewardDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Reward_Desc2"));

        // DarkCoin
        tempObj = fcSingleton<fcUIManager>.Instance.FindRealChild(this.gameObject, "DarkCoin");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(tempObj, "DarkCoinLabel", ref _lbCoinCount);
        _lbCoinCount.text = "0";

        // DarkCoinBuyBtn
        tempObj = fcSingleton<fcUIManager>.Instance.FindRealChild(this.gameObject, "CoinBuyBtn");
        fcSingleton<fcUIManager>.Instance.SetUILabel(tempObj, "Label", fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Button"));        
        _btDarkCoinBuy = tempObj.GetComponent<UIButton>();
        _scDarkCoinBuyScale = tempObj.GetComponent<UIButtonScale>();

        // These must be read before any refresh, because the greyed state writes index 3 over all
        // four button colours.
        _darkCoinBuyButtonColor[0] = _btDarkCoinBuy.defaultColor;
        _darkCoinBuyButtonColor[1] = _btDarkCoinBuy.hover;
        _darkCoinBuyButtonColor[2] = _btDarkCoinBuy.pressed;
        _darkCoinBuyButtonColor[3] = _btDarkCoinBuy.disabledColor; 
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
		if(null != _scDragPanel) _scDragPanel.gameObject.SetActive(bShow);
		if(null != _goDrag)	_goDrag.SetActive(bShow); 
		if(bShow)
		{
			GameObject _goDragCam =  fcSingleton<fcUIManager>.Instance.FindChild(_goDrag, "DragCam");
			UIViewport viewPort = _goDragCam.GetComponent<UIViewport>();
			
			// The corner markers are assigned again on every open, not only in Awake.
			viewPort.topLeft = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LT").transform;
			viewPort.bottomRight = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "RB").transform;

            _UpdateButtonDarkCoinBuy();
			
			// Clears old rows before the request, because the panel's UpdateUI_ShopInfo appends
			// rows and does not replace them.
			_scDragPanel.AllDeleteItem(true);

            // The request only sends; rows appear when UpdateUI_ShopInfo receives the reward list.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonShopInfoReq();
		}
	}

    public void UpdateUI_ShopInfo(List<IxlaBex.DarkDungeonShopReward> dark_dungeon_shop_rewards)
    {
        _lbCoinCount.text = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint);

        _scDragPanel.UpdateUI_ShopInfo(dark_dungeon_shop_rewards);
    }
    public void UpdateUI_BuyReward(int coinCount, int seqNo)
    {
        // Reads the coin total from player info, then marks the row with this sequence number as
        // sold out.
        _lbCoinCount.text = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint);

        _scDragPanel.UpdateUI_SoldOut(seqNo);
    }
    public void UpdateUI_DarkCoin()
    {
        _lbCoinCount.text = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint);

        _UpdateButtonDarkCoinBuy();
    }
    
    
    void Event_Click(string strName)
    {

    }

    void _UpdateButtonDarkCoinBuy()
    {
        // The press-scale effect stays on only while buying coins is allowed.
        if(_scDarkCoinBuyScale != null)
            _scDarkCoinBuyScale.enabled = fcSingleton<fcPlayerInfo>.Instance.p_IsEnableBuyDarkCoin;

        if (_btDarkCoinBuy != null)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_IsEnableBuyDarkCoin)
            {
                _btDarkCoinBuy.defaultColor = _darkCoinBuyButtonColor[0];
                _btDarkCoinBuy.hover = _darkCoinBuyButtonColor[1];
                _btDarkCoinBuy.pressed = _darkCoinBuyButtonColor[2];
                _btDarkCoinBuy.disabledColor = _darkCoinBuyButtonColor[3];
            }
            else
            {
                // When buying is not allowed, every state uses the saved disabled colour, so the
                // button looks greyed without being disabled here.
                _btDarkCoinBuy.defaultColor = _darkCoinBuyButtonColor[3];
                _btDarkCoinBuy.hover = _darkCoinBuyButtonColor[3];
                _btDarkCoinBuy.pressed = _darkCoinBuyButtonColor[3];
                _btDarkCoinBuy.disabledColor = _darkCoinBuyButtonColor[3];
            }
        }
    }
}
