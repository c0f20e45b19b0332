/*
 * Base for drop targets: draggable items ask CheckDrag before dragging and then send ONDragEvent
 * or OnDropEvent; this base accepts every drag and ignores both events.
 */
using UnityEngine;

public class fcUIDropEventReceiver : MonoBehaviour
{
	protected int _GetDeckIndex(fcCharacterObject co)
	{
		for (int i = 0; i < 5; ++i)
		{
			if (fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[i] == co)
				return i;
		}
		
		return -1;
	}
	
	protected int _GetDeckIndex(GameObject go)
	{
		for (int i = 0; i < 5; ++i)
		{
			if ("DeckInfo" + (i+1) == go.name)
				return i;
		}
		
		return -1;
	}
	
	public virtual bool CheckDrag()
	{
		return true;
	}
	
	public virtual void ONDragEvent(GameObject go)
	{
		
	}
	
	public virtual void OnDropEvent(GameObject goFrom)
	{
		
	}
}
