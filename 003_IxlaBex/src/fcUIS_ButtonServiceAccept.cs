/*
 * On click, sends _ClickAccept by SendMessage to the StartSceneObject found in Start.
 */
using UnityEngine;

public class fcUIS_ButtonServiceAccept : MonoBehaviour {
	
	private GameObject goStartObject;
	
	void Start () 
	{
		goStartObject = GameObject.Find("StartSceneObject");
	}
	
	void OnClick ()
	{
		goStartObject.SendMessage("_ClickAccept");
	}	
}
