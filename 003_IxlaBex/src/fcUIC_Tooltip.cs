/*
 * Sizes and places a tooltip. SetToolTip sets the text and measures it through a box collider
 * added by NGUITools. It pads that size and clamps the width between 120 and 350, re-measuring the
 * label at 350 when it is wider. It then sizes the background and positions the tooltip at the
 * given point or at a fixed local spot.
 */
using UnityEngine;

public class fcUIC_Tooltip : MonoBehaviour
{
	UILabel				_scText;
	fcUIFlexibleSizeBG	_scBG;
	int					_StandardSizeWith = 120;
	int					_iTextWidh = 350;
	
	void Awake()
	{
		_scText		= fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Text", ref _scText);
		_scBG		= fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(gameObject, "MsgBg", ref _scBG);
		
		_scText.symbolStyle = NGUIText.SymbolStyle.Colored;
		
		_Init();
	}	
	
	
	
	void _Init()
	{
		_scText.width	= _iTextWidh;
	}
	
	public void SetToolTip(string StrMsg, Vector3 vPos, fcE_TOOLTIP_ANCHOR eAnchorH = fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR eAnchorV = fcE_TOOLTIP_ANCHOR.None)
	{
		_scText.width		= _scText.fontSize;
		_scText.text 		= StrMsg;
		UIWidget	kWidget	= _scText.GetComponent<UIWidget>(); 
		
		
		NGUITools.AddWidgetCollider(_scText.gameObject);
		BoxCollider	kCol	= _scText.gameObject.GetComponent<BoxCollider>();

		Vector3		vSize;
		// Collider size is already in widget units, so both passes use the collider size directly.
		vSize.x				= kCol.size.x + 20;
		vSize.y				= kCol.size.y + 15;
		vSize.z				= _scText.gameObject.transform.localScale.z * kCol.size.z;
		
				
		if(vSize.x < _StandardSizeWith)
		{
			vSize.x = _StandardSizeWith;
		}
		else if(vSize.x > _iTextWidh)
		{
			// Too wide: the label is limited to 350 and its text is replaced with processedText. A
			// fresh collider then gives the new height.
			_scText.width	= _iTextWidh;
			_scText.text	= _scText.processedText;
			
			NGUITools.AddWidgetCollider(_scText.gameObject);
			kCol			= _scText.gameObject.GetComponent<BoxCollider>();
						
			vSize.x			= kCol.size.x + 20;
			vSize.y			= kCol.size.y + 15;
		}

		
		if(null != _scBG)
		{
			_scBG.SetSize(vSize);
			_scBG.SetSize(vSize);
		}
		
		
		if(vPos != Vector3.zero)
		{
			transform.position	= vPos;
			
			// Anchor offsets apply only when both anchors are set; otherwise the tooltip sits
			// exactly at vPos.
			if((fcE_TOOLTIP_ANCHOR.None != eAnchorH) && (fcE_TOOLTIP_ANCHOR.None != eAnchorV))
			{
				Vector3	vLocalPos	= transform.localPosition;
			
				if(fcE_TOOLTIP_ANCHOR.Left == eAnchorH)
				{
					vLocalPos.x		-= vSize.x/2;
				}
				else if(fcE_TOOLTIP_ANCHOR.Right == eAnchorH)
				{
					vLocalPos.x		+= vSize.x/2;
				}
				
				if(fcE_TOOLTIP_ANCHOR.Center == eAnchorV)
				{
					// Center lowers the tooltip by half the height (45 gives 22.5), and Bottom
					// lowers it by the full height.
					vLocalPos.y		-= vSize.y/2;
				}
				else if(fcE_TOOLTIP_ANCHOR.Bottom == eAnchorV)
				{
					vLocalPos.y		-= vSize.y;
				}
				
				transform.localPosition	= vLocalPos;					
			}			
		}
		else
		{									
			// A zero vPos means no position was given. The tooltip is centred around local x 175,
			// so a width of 120 gives x 115.
			vPos.x				= 175.0f - (vSize.x/2);
			vPos.y				= -20.0f;
			vPos.z				= -40.0f;
			transform.localPosition	= vPos;
		}
		
		// The collider was needed only for measuring.
		Destroy(kCol);
	}
}
