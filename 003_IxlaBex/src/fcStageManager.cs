/*
 * Builds and scrolls a stage scene from an XML description. Load reads the StageInfo node into
 * prefab name lists and lightmap, material-swap, camera, fog, LUT and projection-texture settings.
 * CreateGameObject then creates the spawn object and applies lightmaps, stage and background
 * prefabs, fog and the LUT. Stage prefabs are laid end to end along z from StartPos, cycling
 * through the list. While p_bMove is set, Update shifts all objects toward negative z, adds a
 * segment when the next spawn position drops below 40, and destroys the oldest segment once none
 * of its renderers is visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcStageManager : fcSingleton<fcStageManager> 
{
	/// <summary>
	/// One material swap read from the XML: children of each new stage segment that FindChilds
	/// matches with m_strPrefabName get the material named by m_strMaterialName.
	/// </summary>
	class fcChangeMaterial
	{
		public string m_strPrefabName = string.Empty;
		public string m_strMaterialName = string.Empty;
	}

	/// <summary>
	/// z of the first stage segment, from BaseInfo StartPos; it is copied into
	/// _fCreateStageObjectPosition only when Load finishes without an exception.
	/// </summary>
	float _fStartPos;

	/// <summary>
	/// Segments in creation order, so index 0 is the oldest and lies farthest back along z; Update
	/// removes segments from the front.
	/// </summary>
	List<GameObject> _StageObjectList = new List<GameObject>();
	/// <summary>
	/// Prefab names with ".prefab" appended, used in order by _CreateStageObject and wrapped back
	/// to the start.
	/// </summary>
	List<string> _LoadStagePrefabList = new List<string>();

	/// <summary>
	/// Index into _LoadStagePrefabList of the next prefab to create; it wraps to 0 after the last
	/// entry, so segments repeat in a cycle.
	/// </summary>
	int _iCurrentIndex;

	/// <summary>
	/// Units per second; Update multiplies it by Time.deltaTime, so at 3.5 and 60 fps each frame
	/// moves about 0.058 units.
	/// </summary>
	public float m_fMoveSpeed = 3.5f;
	/// <summary>
	/// This flag gates only scrolling and segment creation and removal in Update; the projection
	/// texture animation runs either way.
	/// </summary>
	bool _bMoveStage;
	public bool p_bMove
	{
		get { return _bMoveStage; } 
		set { _bMoveStage = value; }
	}

	/// <summary>
	/// Set from the MoveStage StartMove attribute; only the exact string "false" turns it off, and
	/// a missing node or any other value makes it true. This class only stores it.
	/// </summary>
	bool _bMoveStageFromXML;
	public bool p_bMoveStageFromXML
	{
		get { return _bMoveStageFromXML; }
		set { _bMoveStageFromXML = value; }
	}
	
	List<GameObject> _BackObjectList = new List<GameObject>();
	List<string> _LoadBackPrefabList = new List<string>();
	
	/// <summary>
	/// Lightmap texture resource names; Far also names the XML of per-object lightmap data, found
	/// by replacing ".exr" with ".xml".
	/// </summary>
	string _strLightmapFar = string.Empty;
	string _strLightmapNear = string.Empty;
	
	List<fcChangeMaterial> _ChangeMaterialList = new List<fcChangeMaterial>();

	string _strCutScenePlaneTexture = string.Empty;
	string _strLoadMapFile = string.Empty;
	public string p_strLoadMapFile
	{
		set { _strLoadMapFile = value; }
	}

	/// <summary>
	/// Falls back to "BattleCamera" when the NormalCamera node or its name attribute is missing or
	/// empty.
	/// </summary>
	string _strNormalCamera = "BattleCamera";
	string _strExtendCamera = string.Empty;

	public string p_strCutScenePlaneTexture
	{
		get { return _strCutScenePlaneTexture; }
	}

	public string p_strNormalCamera
	{
		get { return _strNormalCamera; }
	}

	public string p_strExtendCamera
	{
		get { return _strExtendCamera; }
	}

	/// <summary>
	/// z where the next segment is placed. Each created segment advances it by the prefab's own z,
	/// or by 40 when that is zero, and scrolling lowers it by the distance moved.
	/// </summary>
	float _fCreateStageObjectPosition;

	/// <summary>
	/// Fog settings go to RenderSettings in CreateGameObject only when _bUseFog is set; attributes
	/// missing from the XML keep the values left by the previous Load.
	/// </summary>
	Color _FogColor = Color.gray;
	FogMode _eFogMode = FogMode.Linear;
	float _fFogDensity = 0.01f;
	float _fLinearFogStart;
	float _fLinearFogEnd = 300;
	bool _bUseFog;
	
	/// <summary>
	/// The LUT texture is loaded in Load but handed to the main camera only in CreateGameObject.
	/// </summary>
	bool _bLutTexture;
	Texture2D _lutTexture;

	fcStageProjectionTexture _projectionTexture = new fcStageProjectionTexture();

	/// <summary>
	/// Resets per-stage state, then parses the XML. Any exception while parsing is logged and
	/// returns early, so _fCreateStageObjectPosition stays 0 instead of StartPos and settings
	/// parsed before the failure are kept.
	/// </summary>
	public void Load(string strFileName)
	{
		_bUseFog = false;
		
		_iCurrentIndex = 0;
		_bMoveStage = false;
		_bMoveStageFromXML = false;
		_fCreateStageObjectPosition = 0.0f;
		_fStartPos = 0.0f;

		_ChangeMaterialList.Clear();

		_strCutScenePlaneTexture = string.Empty;

		_projectionTexture.Reset();

		try
		{
			//Stage Load
			if (_strLoadMapFile != string.Empty)
				strFileName = _strLoadMapFile;
			
			// strFileName may already have been replaced by p_strLoadMapFile, and that name is the
			// one loaded and logged.
			fcXml xmlMgr = new fcXml();
			xmlMgr.Load(strFileName, true);
			
			fcXmlNode nodeStageInfo = xmlMgr.GetRootChild("StageInfo");
			
			fcXmlNode node = nodeStageInfo.GetChild("BaseInfo");
			
			if(node != null) {
				node.GetAttr("StartPos", ref _fStartPos);
			}

			node = nodeStageInfo.GetChild("MoveStage");
			if (node != null) 
			{
				string attrData = string.Empty;
				node.GetAttr("StartMove", ref attrData);
				if (attrData == "false") 
				{
					_bMoveStageFromXML = false;
				} 
				else 
				{
					_bMoveStageFromXML = true;
				}
			} 
			else 
			{
				_bMoveStageFromXML = true;
			}


			// StageObject nodes without a name attribute are skipped; entries are appended to the
			// list, which Destroy empties.
			List<fcXmlNode> listStageObject = nodeStageInfo.GetChilds("StageObject");
			foreach(fcXmlNode stageObject in listStageObject)
			{
				string obj = string.Empty;
				if(stageObject.GetAttr("name", ref obj))
				{
					obj += ".prefab";
					_LoadStagePrefabList.Add (obj);
				}
			}
			
			listStageObject = nodeStageInfo.GetChilds("BackObject");
			if(listStageObject != null)
			{
				foreach(fcXmlNode stageObject in listStageObject)
				{
					string szName = string.Empty;
					if(stageObject.GetAttr("name", ref szName))
					{
						szName += ".prefab";
						_LoadBackPrefabList.Add (szName);
					}
				}
			}

			_strNormalCamera = "BattleCamera";
			node = nodeStageInfo.GetChild("NormalCamera");
			if (node != null)
			{
				string strName = string.Empty;
				if (node.GetAttr("name", ref strName) && strName != string.Empty)
				{
					_strNormalCamera = strName;
				}
			}

			_strExtendCamera = string.Empty;
			node = nodeStageInfo.GetChild("ExtendCamera");
			if (node != null)
			{
				string strName = string.Empty;
				if (node.GetAttr("name", ref strName) && strName != string.Empty)
				{
					_strExtendCamera = strName;
				}
			}

			_strLightmapFar = string.Empty;
			_strLightmapNear = string.Empty;
			node = nodeStageInfo.GetChild("Lightmap");
			if (node != null)
			{
				_strLightmapFar = string.Empty;
				node.GetAttr ("Far", ref _strLightmapFar);
				_strLightmapNear = string.Empty;
				node.GetAttr ("Near", ref _strLightmapNear);
			}

			// The element and attribute are spelled "ChangeMeterial" and "meterial", so data files
			// must use that spelling; a missing attribute leaves that field empty.
			listStageObject = nodeStageInfo.GetChilds("ChangeMeterial");
			if(listStageObject != null)
			{
				foreach(fcXmlNode stageObject in listStageObject)
				{
					fcChangeMaterial change = new fcChangeMaterial();
					stageObject.GetAttr("name", ref change.m_strPrefabName);
					stageObject.GetAttr("meterial", ref change.m_strMaterialName);
					_ChangeMaterialList.Add (change);
				}
			}

			node = nodeStageInfo.GetChild("CutScenePlaneTexture");
			if (node != null)
			{
				node.GetAttr("name", ref _strCutScenePlaneTexture);
			}

			// Every ProjectionTexture node adds a name, but ChangeTime, Scale and Alpha are read
			// from the first node only, defaulting to 0.1, 0.5 and 0.5.
			listStageObject = nodeStageInfo.GetChilds("ProjectionTexture");
			if (listStageObject != null)
			{
				float fChangeTime = 0.1f;
				float fScale = 0.5f;
				float fAlpha = 0.5f;
				List<string> listTextueName = new List<string>();

				int iIndex = 0;
				foreach(fcXmlNode tempObject in listStageObject)
				{
					string strName = string.Empty;
					if (tempObject.GetAttr("name", ref strName))
					{
						listTextueName.Add(strName);
					}

					if (iIndex == 0)
					{
						tempObject.GetAttr("ChangeTime", ref fChangeTime);
						tempObject.GetAttr("Scale", ref fScale);
						tempObject.GetAttr("Alpha", ref fAlpha);
					}

					++iIndex;
				}

				_projectionTexture.SetProjectionTextureInfo(listTextueName, fChangeTime, fScale, fAlpha);
			}

			node = nodeStageInfo.GetChild("Fog");
			if (node != null )
			{
				_bUseFog = true;

				string strData = string.Empty;
				node.GetAttr("Color", ref strData);
				// Color is "R/G/B" in the 0 to 255 range; for example "128/128/255" becomes
				// (0.502, 0.502, 1.0). Any other part count keeps the previous color, and a
				// non-numeric part throws into the catch.
				string[] strSplits = strData.Split('/');
				if (strSplits.Length == 3)
				{
					_FogColor = new Color (float.Parse(strSplits[0])/255f, float.Parse(strSplits[1])/255f, float.Parse(strSplits[2])/255f);
				}

				// Mode is compared without regard to case; a value other than linear, exp or exp2
				// keeps the previous mode.
				node.GetAttr("Mode", ref strData);
				if (string.Compare(strData, "linear", true) == 0)
				{
					_eFogMode = FogMode.Linear;
				}
				else if (string.Compare(strData, "exp", true) == 0)
				{
					_eFogMode = FogMode.Exponential;
				}
				else if (string.Compare(strData, "exp2", true) == 0)
				{
					_eFogMode = FogMode.ExponentialSquared;
				}
			
				node.GetAttr("Density", ref _fFogDensity);
				node.GetAttr("Start", ref _fLinearFogStart);
				node.GetAttr("End", ref _fLinearFogEnd);
			
			}

			_bLutTexture = false;
			node = nodeStageInfo.GetChild ("LutTexture");
			if (node != null)
			{
				_bLutTexture = true;
				string strTextureName = string.Empty;
				node.GetAttr("TextureName", ref strTextureName);
				
				_lutTexture = fcSingleton<fcResourceManager>.Instance.Load(strTextureName, typeof(Texture2D)) as Texture2D;
			}
		}
		catch(System.Exception e)
		{	
			fcDebug.LogError("Failed to LoadGameInfo : " + strFileName + " (" + e.ToString() + ")");
			return;
		}

		// Reached only when parsing finished without an exception.
		_fCreateStageObjectPosition = _fStartPos;	

		fcDebug.Log(" Load info file : " + strFileName);
	}

	/// <summary>
	/// Creates the "Spawn_Character" prefab at its own position and rotation and names the instance
	/// after it; the object is not tracked in any list, so Destroy leaves it in place.
	/// </summary>
	public void CreateSpwanObject()
	{
		GameObject loadObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("Spawn_Character");
		if(loadObject == null) 
		{
			fcDebug.LogError("Error CreateGameObject load failed : " + "Spawn_Character");
			return;
		}	

		//캐릭터 스폰 오브젝트 생성
		GameObject CreateObject = (GameObject)GameObject.Instantiate(loadObject, loadObject.transform.position, loadObject.transform.rotation);
		
		if(CreateObject == null) 
		{
			fcDebug.LogError("Error CreateSpwanObject Instantiate GameObject failed : " + "Spawn_Character");
			return;
		}
		
		CreateObject.name = loadObject.name;
	}

	/// <summary>
	/// 씬을 Prefab으로 초기화 한다
	/// </summary>
	public void CreateGameObject(bool bCreateAll = false)
	{		
		CreateSpwanObject();

		// Lightmap
		LightmapData[] lightmaps = LightmapSettings.lightmaps;
		// Only lightmap slot 0 is replaced, or created when the scene has none, and other slots
		// keep their data; Far fills lightmapColor and Near fills lightmapDir.
		LightmapData lightmap_data = new LightmapData();

		if(_strLightmapFar.Length > 0)
		{
			lightmap_data.lightmapColor = fcSingleton<fcResourceManager>.Instance.Load(_strLightmapFar, typeof(Texture2D)) as Texture2D;
			// Must run before any stage segment is created, because _CreateStageObject applies
			// this data through SetLightmapInfo.
			LoadLightmapInfo(_strLightmapFar.Replace(".exr", ".xml"));
		}

		if(_strLightmapNear.Length > 0)
		{
			lightmap_data.lightmapDir = fcSingleton<fcResourceManager>.Instance.Load(_strLightmapNear, typeof(Texture2D)) as Texture2D;
		}

		if(lightmaps.Length > 0)
		{
			lightmaps[0] = lightmap_data;
		}
		else
		{
			lightmaps = new LightmapData[]{lightmap_data};
		}
		
		LightmapSettings.lightmaps = lightmaps;
	
		//스테이지 오브젝트를 생성
		if (bCreateAll)
		{
			// bCreateAll creates one segment per listed prefab. Otherwise segments are added until
			// the spawn position reaches 40; for example, StartPos 0 with a 40-long prefab creates
			// one segment at z 0 and stops at 40.
			for (int i=0; i < _LoadStagePrefabList.Count; ++i)
			{
				_CreateStageObject();
			}
		}
		else
		{
			while (_fCreateStageObjectPosition < 40) 
			{
				_CreateStageObject();
			}
		}

		//배경 오브젝트 생성
		foreach ( string stageObject in _LoadBackPrefabList)	
		{
			// Background objects keep the prefab's own position; Update scrolls them but never
			// recycles them.
			GameObject loadObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab(stageObject);
			GameObject CreateObject = (GameObject)GameObject.Instantiate(loadObject, loadObject.transform.position, loadObject.transform.rotation);
			CreateObject.name = loadObject.name;
			
			_BackObjectList.Add (CreateObject);
		}

		_projectionTexture.LoadTexture();

		if (_bUseFog)
		{
			RenderSettings.fog = true;
			RenderSettings.fogColor = _FogColor;
			RenderSettings.fogMode = _eFogMode;
			RenderSettings.fogDensity = _fFogDensity;
			RenderSettings.fogStartDistance = _fLinearFogStart;
			RenderSettings.fogEndDistance = _fLinearFogEnd;
		}

		// Reuses an fcLUT_Camera already on the main camera or adds one, then gives it the loaded
		// LUT.
		if (Camera.main != null &&
			_bLutTexture &&
			_lutTexture != null)
		{
			fcLUT_Camera lutcamera = Camera.main.gameObject.GetComponent<fcLUT_Camera>();
			if (lutcamera != null)
			{
				lutcamera._texture_lut = _lutTexture;
			}
			else
			{
				Camera.main.gameObject.AddComponent<fcLUT_Camera>()._texture_lut = _lutTexture;
			}
		}
	}

	/// <summary>
	/// Per-object lightmap data keyed by GameObject name, filled from the Far lightmap's XML.
	/// </summary>
	Dictionary<string, xml_lightmap> _lightmap_data = new Dictionary<string, xml_lightmap>();
	/// <summary>
	/// index[i] and offset[i] belong to the i-th MeshRenderer returned by GetComponentsInChildren;
	/// an index of -1 leaves that offset at zero.
	/// </summary>
	class xml_lightmap
	{
		public int[] index;
		public Vector4[] offset;
	}
	
	/// <summary>
	/// Clears the table, then reads each object node. An object with no name or no data children
	/// ends the whole load and keeps the entries read so far. Any exception is swallowed, so a
	/// missing or malformed file leaves objects without lightmap data.
	/// </summary>
	void LoadLightmapInfo(string xmlfile)
	{
		try
		{
			_lightmap_data.Clear();

			fcXml xml = new fcXml();
			xml.Load(xmlfile, true);
			
			fcXmlNode node = xml.GetRootChild("LightMapInfo");
			
			List<fcXmlNode> obj_list = node.GetChilds ("object");
			foreach (fcXmlNode obj_node in obj_list)
			{
				string obj_name = string.Empty;
				if (!obj_node.GetAttr("name", ref obj_name))
					return;
				List<fcXmlNode> data_list = obj_node.GetChilds("data");
				if(data_list.Count <= 0)
					return;
				
				xml_lightmap lm = new xml_lightmap();
				lm.index = new int[data_list.Count];
				lm.offset = new Vector4[data_list.Count];
				
				string tmp_str = string.Empty;
				char[] d = {','};
				
				for(int i=0; i<data_list.Count; ++i)
				{
					data_list[i].GetAttr("index", ref lm.index[i]);
					if(lm.index[i] != -1 && data_list[i].GetAttr("offset", ref tmp_str))
					{
						// offset is "x,y,z,w"; for example "0.5,0.5,0,0.25" becomes Vector4(0.5,
						// 0.5, 0, 0.25), which is used as the renderer's lightmapScaleOffset.
						string[] sArray = tmp_str.Split(d);
						lm.offset[i] = new Vector4(System.Convert.ToSingle(sArray[0]), System.Convert.ToSingle(sArray[1]), System.Convert.ToSingle(sArray[2]), System.Convert.ToSingle(sArray[3]));  
					}
				}
				
				// A duplicate object name makes Add throw, which ends loading silently through the
				// catch.
				_lightmap_data.Add (obj_name, lm);
			}
		}
		catch(System.Exception)
		{			
		}
	}

	/// <summary>
	/// Looks data up by obj.name, which _CreateStageObject sets to the prefab name. If the renderer
	/// count differs from the stored count, the whole object is skipped instead of being partly
	/// assigned.
	/// </summary>
	void SetLightmapInfo(GameObject obj)
	{
		if (!_lightmap_data.ContainsKey (obj.name))
			return;
		
		xml_lightmap lm = _lightmap_data[obj.name];
		MeshRenderer[] meshes = obj.GetComponentsInChildren<MeshRenderer>();
		
		if(meshes.Length != lm.index.Length)
			return;
		
		for(int i=0; i<meshes.Length; ++i)
		{
			meshes[i].lightmapIndex = lm.index[i];
			meshes[i].lightmapScaleOffset = lm.offset[i];
		}
		
	}

	/// <summary>
	/// Creates the next prefab in the cycle at the prefab's x and y and at z
	/// _fCreateStageObjectPosition, then advances that position by the prefab's z as the segment
	/// length. For example, a prefab with z 60 created at z 10 moves the next spawn to 70.
	/// </summary>
	void _CreateStageObject()
	{
		GameObject loadObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab(_LoadStagePrefabList[_iCurrentIndex]);
		
		GameObject CreateObject = (GameObject)GameObject.Instantiate(loadObject,
		                                                             new Vector3(loadObject.transform.position.x,
		            loadObject.transform.position.y,
		            _fCreateStageObjectPosition),
		                                                             loadObject.transform.rotation);
		
		// Renaming drops Unity's "(Clone)" suffix so the name matches the lightmap XML entries.
		CreateObject.name = loadObject.name;

		_StageObjectList.Add (CreateObject);

		SetLightmapInfo(CreateObject);

		if (loadObject.transform.position.z != 0)
		{
			_fCreateStageObjectPosition += loadObject.transform.position.z;
		}
		else
		{
			_fCreateStageObjectPosition += 40;
		}

		_iCurrentIndex++;
		if(_iCurrentIndex >= _LoadStagePrefabList.Count)
			_iCurrentIndex = 0;

		// Swaps run on every new segment: the material is loaded again for each segment with
		// matching children, and children without a Renderer are skipped.
		foreach(fcChangeMaterial change in _ChangeMaterialList)
		{
			List<GameObject> pFindList = new List<GameObject>();

			fcSingleton<fcUIManager>.Instance.FindChilds(CreateObject, change.m_strPrefabName, ref pFindList);
			if (pFindList.Count > 0)
			{
				Material loadMaterial = fcSingleton<fcResourceManager>.Instance.Load(change.m_strMaterialName, typeof(Material)) as Material;
				if (loadMaterial != null)
				{
					foreach (GameObject pFind in pFindList)
					{
						if (pFind.GetComponent<Renderer>() != null)
						{
							pFind.GetComponent<Renderer>().material = loadMaterial;
						}
					}
				}
			}
		}
	}

	public void Update()
	{
		if(_bMoveStage)
		{
			// Stage and background objects move by the same distance, and the spawn position moves
			// with them, so new segments stay flush with the last one.
			float moveSpeed = m_fMoveSpeed * Time.deltaTime;
			
			foreach ( GameObject stageObject in _StageObjectList )
			{			
				Vector3 backPos = stageObject.transform.position;	
				stageObject.transform.position = new Vector3(backPos.x, backPos.y, backPos.z - moveSpeed);
			}	
			
			foreach ( GameObject backObject in _BackObjectList)
			{
				Vector3 backPos = backObject.transform.position;	
				backObject.transform.position = new Vector3(backPos.x, backPos.y, backPos.z - moveSpeed);
			}

			_fCreateStageObjectPosition -= moveSpeed;

			// At most one segment is created per frame, so a position far below 40 catches up over
			// several frames.
			if(_fCreateStageObjectPosition < 40)
			{
				_CreateStageObject();
			}

			// At least one segment is kept, and at most one is removed per frame. The oldest goes
			// only when it has renderers and none is visible to any camera; a segment with no
			// renderers is never removed.
			if(_StageObjectList.Count >= 2)
			{
				GameObject first = _StageObjectList[0];
				Renderer[] meshes = first.GetComponentsInChildren<Renderer>();
				if(meshes.Length > 0)
				{
					bool bDestroy = true;
					foreach (Renderer mr in meshes)
					{
						if (mr.isVisible)
						{
							bDestroy = false;
							break;
						}
					}
					
					if (bDestroy)
					{
						GameObject.Destroy(_StageObjectList[0]);
						_StageObjectList.RemoveAt(0);
					}
				}
			}

			// Keeps the projection origin scrolling with the stage.
			_projectionTexture.UpdateMove(moveSpeed);
		}

		// The texture animation advances even when the stage is not moving.
		_projectionTexture.Update();
	}

	/// <summary>
	/// Destroys all tracked stage and background objects, clears the parsed lists so the next Load
	/// starts empty, and turns fog off. Lightmap settings, the LUT component and the spawn object
	/// are not touched.
	/// </summary>
	public void Destroy()
	{
		_bMoveStage = false;
		_bMoveStageFromXML = false;

		foreach ( GameObject stageObject in _StageObjectList )
		{
			GameObject.Destroy(stageObject);
		}
		_StageObjectList.Clear();
		
		_LoadStagePrefabList.Clear();
		
		foreach ( GameObject backObject in _BackObjectList)
		{
			GameObject.Destroy(backObject);
		}
		_BackObjectList.Clear();
		
		_LoadBackPrefabList.Clear();

		_ChangeMaterialList.Clear();
		_strCutScenePlaneTexture = string.Empty;

		_projectionTexture.Reset();

		_bUseFog = false;
		RenderSettings.fog = false;
	}

	/// <summary>
	/// The null checks skip objects destroyed elsewhere, since Unity's overloaded == reports
	/// destroyed objects as null.
	/// </summary>
	public void SetActive (bool bActive)
	{
		foreach ( GameObject stageObject in _StageObjectList )
		{
			if (stageObject != null)
				stageObject.SetActive(bActive);
		}
		
		foreach ( GameObject backObject in _BackObjectList)
		{
			if (backObject != null)
				backObject.SetActive(bActive);
		}
	}

	/// <summary>
	/// Only stage segments get the fade flag, not background objects; the fcColorControl components
	/// act on m_FadeCommand themselves.
	/// </summary>
	public void SetStageObjectAlphaFade (bool bFade)
	{
		foreach ( GameObject stageObject in _StageObjectList )
		{
			if (stageObject != null)
			{
				fcColorControl[] pColor = stageObject.GetComponentsInChildren<fcColorControl>();
				foreach (fcColorControl pColorControl in pColor)
				{
					pColorControl.m_FadeCommand = bFade;
				}
			}
		}
	}
}
