/*
 * Turns a press held on this item for more than 0.3 seconds into a drag. It spawns a translucent
 * copy of the item's icon from the DragDropItem prefab under the UI manager's temporary panel,
 * moves that copy with drag deltas and destroys it on release. The start and end of the drag go to
 * the fcUIDropEventReceiver on the last collider NGUI hit, or to this object's own receiver when
 * there is none.
 */
using UnityEngine;

public class fcUIDraggableItem : MonoBehaviour
{
	GameObject	_DragItemPrefab;
	GameObject _OrgDragItem;
	float _fAccTime = 0.0f;
	bool _bPress = false;
	bool _bEnableDrag = false;

	//DraggableItem.cs 에서 시작할 오브젝트 가짐
	void		Update()
	{
		if (_bPress)
		{
			// Any OnDrag before the threshold calls _Reset and clears _bPress, so moving early
			// cancels the long press; the _Reset below makes the copy appear once per press.
			_fAccTime += Time.deltaTime;

			if (_fAccTime > 0.3f)
			{
				//선언및 초기화.
				_bEnableDrag = true;
				_Reset();
				
				// 리소스화를 위해서
				GameObject goObj = fcSingleton<fcResourceManager>.Instance.LoadPrefab("DragDropItem");
				_DragItemPrefab = (GameObject)GameObject.Instantiate(goObj);
				_DragItemPrefab.name = goObj.name;
				
				fcSingleton<fcUIManager>.Instance.ChangeParent(_DragItemPrefab, fcSingleton<fcUIManager>.Instance.GetTempUIPanel(), false);
				_DragItemPrefab.transform.localScale = new Vector3(1.5f,1.5f,1);
				
				Camera cam = NGUITools.FindCameraForLayer(14);
				// The copy starts 20 pixels left of and above the pointer, converted through
				// viewport space into world space for the layer's camera.
				Vector3 pos = cam.ScreenToViewportPoint(Input.mousePosition +new Vector3(-20.0f,20.0f,0.0f));
				
				_DragItemPrefab.transform.position = cam.ViewportToWorldPoint(pos);
				
				UISprite sp = null;
				fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_DragItemPrefab, "Icon", ref sp, false);
				
				UISprite spdrag = null;
				fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Icon", ref spdrag, false);

				// Falls back to a sprite on this object when it has no Icon child.
				if (spdrag == null)
				{
					spdrag = gameObject.GetComponent<UISprite>();
				}

				sp.atlas = spdrag.atlas;
				sp.spriteName = spdrag.spriteName;
				
				sp.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);
				
				_OrgDragItem = gameObject;
				
				EventGenerate( false );
			}
		}
	}
	
	void		Drop()
	{
		_Reset();
		
		// The press timer is always cleared, but the drop event fires and the copy is destroyed
		// only if a drag actually started.
		if (!_bEnableDrag)
			return;
		
		EventGenerate( true );
		
		_bEnableDrag = false;
		
		GameObject.Destroy(_DragItemPrefab);
	}
	
	void		OnDrag(UnityEngine.Vector2 delta)
	{
		_Reset();
		
		if (!_bEnableDrag || _DragItemPrefab == null)
			return;
		
		_DragItemPrefab.transform.localPosition += (Vector3)delta;
	}

	void	OnPress(bool isPressed)
	{
		fcUIDropEventReceiver Receiver = gameObject.GetComponent<fcUIDropEventReceiver>();
		// A receiver on this object can refuse the drag through CheckDrag, and then both press and
		// release are ignored.
		if ( Receiver != null && Receiver.CheckDrag() == false )
		{
			return;
		}
		
		_bPress = isPressed;

		if (!isPressed)
		{
			Drop();
		}
	}
	
	void	EventGenerate(bool bDrop)
	{
		// lastHit is the collider under the pointer at NGUI's last raycast; on drop that receiver
		// gets the original item.
		Collider col = UICamera.lastHit.collider;
		if (col != null)
		{
			fcUIDropEventReceiver Receiver = col.gameObject.GetComponent<fcUIDropEventReceiver>(); 
			if (Receiver == null)
			{
				_SelfEventGenerate(bDrop);
				return;
			}
			if (bDrop)
			{
				Receiver.OnDropEvent(_OrgDragItem);
			}
			else
			{
				Receiver.ONDragEvent(gameObject);
			}
		}
		else
		{
			_SelfEventGenerate(bDrop);
		}
	}
	
	void _SelfEventGenerate( bool bDrop )
	{
		fcUIDropEventReceiver Receiver = gameObject.GetComponent<fcUIDropEventReceiver>(); 
		if ( null == Receiver )
		{
			return;
		}
		if (bDrop)
		{
			Receiver.OnDropEvent(gameObject);
		}
		else
		{
			Receiver.ONDragEvent(gameObject);
		}
	}
	
	void	_Reset()
	{
		_bPress = false;
		_fAccTime = 0.0f;
	}
}
