/*
 * Maps string names to login screen objects. Every accessor first checks the name; a missing name
 * makes it do nothing or return null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 로그인 컨테이너 스크립트
/// 
/// Login 에서 사용되는 UI Element들의 컨테이너입니다.
/// </summary>
public class fcUIL_Login_Container
{
	private Dictionary<string, GameObject> _mapObject = new Dictionary<string, GameObject>();

    public void Add(string strName, GameObject go)
	{
		// A name that is already registered keeps its first object; later Adds for it are ignored.
		if(_mapObject.ContainsKey(strName))
		{
			return;
		}
		_mapObject.Add(strName, go);
	}

	public void SetActiveAll(bool bActive)
	{
		foreach(var kvp in _mapObject)
		{	
			fcSingleton<fcUIManager>.Instance.SetActive(kvp.Value, bActive);
		}
	}
	public void SetActive(string strName, bool bActive)
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance.SetActive(_mapObject[strName], bActive);
	}
	public void SetActiveRecursive(string strName, bool bActive)
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance.SetActiveRecursive(_mapObject[strName], bActive);
	}
	public T	GetUIScript<T>(string strName) where T : Component
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return null;
		}
		// Returns null when the object has no component of type T.
		return _mapObject[strName].GetComponent<T>();
	}

	public void Clear()
	{
		_mapObject.Clear();
	}

	public void SetUILabel(string strName, string strText)
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return;
		}

		// Uses a UILabel on the object itself if there is one; otherwise fcUIManager's SetUILabel
		// gets the object.
		UILabel scLabel = _mapObject[strName].GetComponent<UILabel>();
		if( scLabel != null )
		{
			scLabel.text = strText;
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_mapObject[strName], strText);
		}
	}
	public void SetUILabel(string strName, string strUI, string strText)
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance.SetUILabel(_mapObject[strName], strUI, strText);
	}
	public void EnableObject(string strName, bool bEnable)
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return;
		}
		// Objects without a Collider are left unchanged.
		if(_mapObject[strName].GetComponent<Collider>() == null)
		{
			return;
		}
		_mapObject[strName].GetComponent<Collider>().enabled = bEnable;
	}

	public UnityEngine.GameObject FindGameObject(string strName)
	{
		if(!_mapObject.ContainsKey(strName))
		{
			return null;
		}
		return _mapObject[strName];
	}
}
