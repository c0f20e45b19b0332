using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Double-buffered queue: messages run from the current list while new ones go into the other list,
/// so adding during processing never changes the list being iterated.
/// </summary>
public class fcGameMessageManager : fcSingleton<fcGameMessageManager>
{
	private const int MESSAGE_LIST_MAX = 2;
	private List<fcGameMessage>[] _MessageList = new List<fcGameMessage>[MESSAGE_LIST_MAX];
	
	private int _iCurrentListIndex;
	private int _iProcessType;

	public int p_iProcessType{get { return _iProcessType; }set{ _iProcessType = value;}}

	public fcGameMessageManager()
	{
		// Both buffers are created up front so Update and AddMessage never meet a null list.
		for(int iLoopCount = 0; iLoopCount < MESSAGE_LIST_MAX; ++iLoopCount)
			_MessageList[iLoopCount] = new List<fcGameMessage>();
	}

	private int p_iNextListIndex
	{
		get
		{
			if(_iCurrentListIndex == 0)
				return 1;
			else
				return 0;
		}
	}

	private void _ChangeListIndex()
	{
		_iCurrentListIndex = (_iCurrentListIndex == 0) ? 1 : 0;
	}

	public void Update()
	{
		// process messages. handling buffer change with list index.
		_UpdateMessage(_MessageList[_iCurrentListIndex]);
	}

	public void Clear()
	{
		foreach(List<fcGameMessage> list in _MessageList)
		{
			list.Clear();
		}
	}
	
	/// <summary>
	/// Each message either runs or is requeued with bOnlyAdd so it is not run twice in the same
	/// frame; the list is then cleared and the buffers swapped.
	/// </summary>
	private void _UpdateMessage(List<fcGameMessage> messageList)
	{
		if(messageList.Count > 0)
		{
			foreach(fcGameMessage gm in messageList)
			{
				bool bIsProcessed = true;
				// Messages still waiting on their delay keep bIsProcessed true and are moved to
				// the next list.
				if(gm.UpdateDelayTime() == true)
				{
					if(gm.m_bCloseBox == true)
						fcSingleton<fcUIManager>.Instance.CloseMessageBox();

					// process message if once done with delaying.
					bIsProcessed = gm.Update();
				}		
				// if not processed, re-insert into list for next update. we don't update the game message until list all cleared up.
				if(bIsProcessed == true)
					AddMessage(gm, true);
			}
			// clear list for ready for appending new game messages.
			messageList.Clear();
		}
		// switch list index. we will append game messages to another list.
		_ChangeListIndex();
	}

	public void AddMessage(fcGameMessage gm, bool bOnlyAdd = false)
	{
		// Run now only when the caller allows it and the message has no delay and runs
		// immediately; otherwise it is queued for the next frame.
		if(bOnlyAdd == false && gm.ImmediatelyRun() == true)
		{
			if(gm.m_bCloseBox == true)
				fcSingleton<fcUIManager>.Instance.CloseMessageBox();

			// An immediate run cannot be retried, so a true return is only logged.
			if (gm.Update() == true)
				fcDebug.LogError("No Return false!!!" + gm.ToString(), "None");
		}
		else
		{
			_MessageList[p_iNextListIndex].Add(gm);
		}
	}
}
