/*
 * Unpacks one page of up to ten presents into UI gift records in SetData. Update then hands the
 * whole array to the mail UI, sets the UI's current page, and calls FinishAddItem(true) on the
 * drag panel when the packet reported a nonzero next page.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_GetPresentListAck : fcGameMessage
{
    int _iCurPage;
    int _iNextPage = -1;
    /// <summary>
    /// Always ten slots: SetData fills the first present_count and nulls the rest, so present_count
    /// 3 leaves slots 3 to 9 null.
    /// </summary>
    fcUIM_PresentDataInfo[] _GiftDataList = new fcUIM_PresentDataInfo[10];

    public fcGM_Net_GetPresentListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetPresentListAck ", "None");
        GetPresentListAck packet = new GetPresentListAck();
        packet.ByteToPacket(pData);

        for (int i=0; i<10; ++i)
        {
            if (i < packet.present_count)
            {
                fcUIM_PresentDataInfo gift = new fcUIM_PresentDataInfo();
                gift.m_iUID = packet.present_data[i].id;
                gift.m_strSenderName = fcNetManager.ConvertString(packet.present_data[i].sender_name);
                gift.m_strMessage = fcNetManager.ConvertString(packet.present_data[i].message);
                gift.m_eType = (fcE_PRESENT_TYPE)packet.present_data[i].attatch_type;
                gift.m_iValue = packet.present_data[i].attatch_value;
				gift.m_dtCreate = fcGlobalObject.ConvertDateTime(packet.present_data[i].create_time);
				gift.m_dtRemove = fcGlobalObject.ConvertDateTime(packet.present_data[i].expire_time);
                _GiftDataList[i] = gift;
            }
            else
            {
                _GiftDataList[i] = null;
            }
        }

        // The current page is set only when next_page is 0, as current_page minus one, so 4
        // becomes 3; otherwise this method leaves it unchanged.
        if (packet.next_page == 0)
        {
            _iCurPage = packet.current_page - 1;
        }

        _iNextPage = packet.next_page;
    }
    
    public override bool Update()
	{
		fcUIManager.m_MailUI.AddGiftItem(_GiftDataList);
        fcUIManager.m_MailUI.p_iMailCurPage = _iCurPage;
        // _iNextPage starts at -1, so FinishAddItem also runs if Update is reached before SetData.
        if (_iNextPage != 0)
        {
            fcUIManager.m_MailUI.p_scDragGiftPanel.FinishAddItem(true);
        }
		return false;
	}
}
