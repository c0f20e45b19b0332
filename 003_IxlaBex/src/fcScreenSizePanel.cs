/*
 * Fits an object to fcUIManager's full-screen size, as UIWidget width and height with unit scale
 * or otherwise as transform scale, reapplied on Awake, Start and every OnEnable.
 */
using UnityEngine;

public class fcScreenSizePanel : MonoBehaviour
{	
	void Awake()
	{
		Start();
	}
	
	void Start () 
	{
		
		UIWidget			pWidget = gameObject.GetComponent<UIWidget>();
		if( null != pWidget )
		{
			Vector3				vSize =	fcUIManager.Instance.GetFullScreenSize();
			pWidget.width = ( int )vSize.x;
			pWidget.height = ( int )vSize.y;
			gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
		else	// 아닌경우 그냥 스케일에 값을 넣어서 크기를 조절해도 됨
		{
			gameObject.transform.localScale = fcUIManager.Instance.GetFullScreenSize();
		}
	}
	
	void OnEnable()
	{
		Start();
	}	
}
