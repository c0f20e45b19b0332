/// <summary>
/// Applies the server's answer to choosing the representative hero. SetData keeps the result and
/// hero number. A nonzero result makes Update only show a failure box. On success, Update stores
/// the hero number, sets the info UI photo to that hero's icon and shows a success box. When the
/// hero UI exists, it also refreshes its deck panel, hero info and list.
/// </summary>
public class fcGM_Net_SetRepresentativeHeroAck : fcGameMessage
{
	private int _result;

	private ulong _readerHero;

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetRepresentativeHeroAck setRepresentativeHeroAck = new IxlaBex.SetRepresentativeHeroAck();
		setRepresentativeHeroAck.ByteToPacket(pData);
		this._result = setRepresentativeHeroAck.result;
		this._readerHero = setRepresentativeHeroAck.hero_no;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetPlayerMessageAck", "None");
	}

	public override bool Update()
	{
		if (this._result != 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			return false;
		}
		fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID = this._readerHero;
		fcUIManager.m_InfoUI.SetPhotoName(fcSingleton<fcPlayerInfo>.Instance.GetReaderHeroIcon());
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SuccessRegistMsg"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		if (fcUIManager.m_HeroUI != null)
		{
			fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckInfo();
			fcUIManager.m_HeroUI.p_scHeroInfo.SetData(fcUIManager.m_HeroUI.p_scHeroInfo.p_info);
			// The item is looked up before RefreshUI and updated after it with true. A hero
			// missing from the list yields null and is skipped.
			fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(this._readerHero);
			fcUIManager.m_HeroUI.RefreshUI();
			if (item != null)
			{
				item.SetData(item.p_info, true);
			}
		}
		return false;
	}
}
