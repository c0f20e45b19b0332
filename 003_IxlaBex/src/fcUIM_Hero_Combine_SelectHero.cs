/*
 * Shows one hero chosen from a combine result as a live 3D model next to its name, grade, class
 * and collection badge. Awake clones the "CharacterPreview" rig under "Preview", finds its camera,
 * and points that camera at a render texture sized from the "BG_Grey" sprite. SetCharacterViewOn
 * loads the model under the spawn point, places the camera, and fills the widgets. OnDisable hides
 * the rig and destroys the texture widget and the model. The receive button hands the stored
 * character key to the combine result panel. SetCharacterViewOn and OnDisable both use _Camera, so
 * Awake must have run first.
 */
using UnityEngine;

public class fcUIM_Hero_Combine_SelectHero : MonoBehaviour
{
	const string _BtnReceiveName = "ReceiveBtn";

	/// <summary>
	/// _goCameraView is this panel's own clone of the preview rig, and _goSpawn inside it is the
	/// parent of the loaded model.
	/// </summary>
	GameObject _goCameraView = null;
	GameObject _goSpawn = null;
	GameObject _goViewer = null;
	/// <summary>
	/// _goInstViewer is the UITexture widget that shows the camera output; it is rebuilt on every
	/// SetCharacterViewOn.
	/// </summary>
	GameObject _goInstViewer = null;
	GameObject _goHero = null;

	fcEffectObject _classEffect;

	UISprite _sprGradeIcon;
	UISprite _sprClassIcon;
	private UISprite _sprCollectionStatus;
	UILabel _lblHeroName;

	Camera _Camera = null;
	int _characterKey = 0;

	/// <summary>
	/// This is the depth of the render-texture widget; the collection badge uses depth 15, so it
	/// draws above the model.
	/// </summary>
	private int _3DCloseDepth = 12;

	void Awake()
	{
		// Init 3DObject
		GameObject goPreview = GameObject.Find( "Preview" );
		GameObject goCharacterPreview = fcSingleton<fcUIManager>.Instance.FindChild( goPreview , "CharacterPreview" );
		
		// Cloning gives this panel a camera and spawn point of its own, separate from the original
		// "CharacterPreview" object.
		_goCameraView = (GameObject)GameObject.Instantiate(goCharacterPreview);
		fcSingleton<fcUIManager>.Instance.ChangeParent( _goCameraView , goPreview , false );
		
		_goSpawn = fcSingleton<fcUIManager>.Instance.FindChild( _goCameraView , "3DSpawn" );
		_goViewer = fcSingleton<fcUIManager>.Instance.FindChild( gameObject , "BG_Grey" );
		
		// The same local is reused as scratch for each widget lookup below.
		goCharacterPreview = fcUIEventButtonClick.AddCompoent(gameObject, _BtnReceiveName, true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goCharacterPreview, "Label", fcSingleton<fcGameText>.Instance.GetText("HeroCombineReceiveButton"));
		
		goCharacterPreview = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "GradeIcon");
		_sprGradeIcon = goCharacterPreview.GetComponent<UISprite>();
		
		goCharacterPreview = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ClassIcon");
		_sprClassIcon = goCharacterPreview.GetComponent<UISprite>();
		
		goCharacterPreview = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroName");
		_lblHeroName = goCharacterPreview.GetComponent<UILabel>();
		
		GameObject goCollectionStatusSprite = new GameObject("CollectionStatus");
		fcSingleton<fcUIManager>.Instance.ChangeParent(goCollectionStatusSprite, this.gameObject, false);
		_sprCollectionStatus = goCollectionStatusSprite.AddComponent<UISprite>();
		_sprCollectionStatus.depth = 15;
		_sprCollectionStatus.width = 50;
		_sprCollectionStatus.height = 46;
		_sprCollectionStatus.gameObject.transform.localPosition = new Vector3(-63, 96, 0);
		_sprCollectionStatus.gameObject.transform.localScale = new Vector3(1,1,1);
		_sprCollectionStatus.atlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab("CommonAtlas2").GetComponent<UIAtlas>();
		// The badge stays hidden until SetCharacterViewOn picks a sprite for it.
		_sprCollectionStatus.enabled = false;
		
		// Init 3D Texture and Sprit
		if (_Camera == null)
		{
			fcSingleton<fcUIManager>.Instance.FindComponent<Camera>(_goCameraView, "HeroListCamera", ref _Camera, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, false);
			// The texture matches the viewer sprite's pixel size, so a 400x300 sprite gets a
			// 400x300 render target. The camera stays inactive until a hero is shown.
			_Camera.targetTexture = new RenderTexture(
				_goViewer.GetComponent<UISprite>().width, _goViewer.GetComponent<UISprite>().height, 8, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
			
			_Camera.targetTexture.name = "HeroList_TargetTexture";
		}
	}

	public void SetCharacterViewOn(int characterKey)
	{
		_characterKey = characterKey;

		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goCameraView, true);

		// SetHeroInfo
		fcDataInfoCharacter dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_characterKey, fcE_DATAINFO_TYPE.Character);

		// The old widget is destroyed first so that repeated calls do not stack textures on the
		// viewer.
		if (_goInstViewer != null)
		{
			GameObject.Destroy(_goInstViewer);
		}
		_goInstViewer = fcSingleton<fcUIManager>.Instance.CreateTexture(_goViewer, _Camera.targetTexture, false);
		UITexture uiTex = _goInstViewer.GetComponent<UITexture>();
		uiTex.depth = _3DCloseDepth;

		// This clears the previous model and shadow from the spawn point. Destroy takes effect at
		// the end of the frame, so the old children are gone by the next frame.
		foreach (Transform t in _goSpawn.transform)
		{
			Destroy(t.gameObject);
		}
		_goHero = fcSingleton<fcGameManager>.Instance.LoadCharacter(dataInfo, _goSpawn.transform);

		g_EffectManager.CreateShadow(_goSpawn, _goHero.transform.localScale);

		// HeroCameraData
		fcDataInfoHeroCameraSetting setting = fcSingleton<fcMainSceneManager>.Instance.GetHeroCameraData(dataInfo.m_iKey);
		if (null != setting)
		{
			Vector3 vPos = setting.m_vPos;
			// The camera is lifted 0.25 units above the stored position; a stored y of 1.0 becomes
			// 1.25.
			vPos.y += 0.25f;
			_Camera.transform.localPosition = vPos;
			// The rotation is reset before Rotate so the stored angles apply absolutely instead of
			// adding to the previous hero's rotation.
			_Camera.transform.rotation = Quaternion.identity;
			_Camera.transform.Rotate(setting.m_vRot);
		}
		
		if (_classEffect != null)
		{
			Destroy(_classEffect);
		}
		
		fcE_BATTLE_EFFECT heroGradeEffect = g_EffectManager.GetHeroGradeEffect(dataInfo.m_eGradeType);
		// MAX means this grade has no effect.
		if (heroGradeEffect != fcE_BATTLE_EFFECT.MAX)
		{
			_classEffect = g_EffectManager.CreateBattleEffect(heroGradeEffect, _goHero.transform.position, _goHero.transform.localRotation, _goHero.transform.localScale.x);
			_classEffect.gameObject.transform.parent = _goHero.transform;
		}

		// The grade colour prefix is closed by the NGUI "[-]" tag, so only the name is tinted.
		_lblHeroName.text = fcGAME_TYPE.GetColorForString(dataInfo.m_eGradeType) + dataInfo.m_strName + "[-]";
		_sprGradeIcon.spriteName = fcGAME_TYPE.GetGradeSpritename(dataInfo.m_eGradeType);
		_sprClassIcon.spriteName = fcUIManager.m_HeroUI.GetClassIcon(dataInfo.m_eClassType);
		
		// Collection status
		if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[dataInfo.m_iPlayerIndex - 1].m_collectionFlag == 2)
		{
			_sprCollectionStatus.spriteName = "UI_Master";
			_sprCollectionStatus.enabled = true;
		}
		else if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[dataInfo.m_iPlayerIndex - 1].m_collectionFlag == 0)
		{
			_sprCollectionStatus.spriteName = "UI_New";
			_sprCollectionStatus.enabled = true;
		}
		else
		{
			_sprCollectionStatus.enabled = false;
		}
	}

	void OnDisable()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, false);

		// Clearing objects that was originally created inside hierarchy like above
		fcSingleton<fcUIManager>.Instance.SetActive(_goCameraView, false);
		
		Object.Destroy(_goInstViewer);
		Object.Destroy(_goHero);

		_goHero = null;

		if (_classEffect != null)
		{
			Destroy(_classEffect);
		}
	}

	public void SetCameraViewPosition( ref Vector3 position)
	{
		_goCameraView.transform.localPosition = position;
	}
	
	/// <summary>
	/// Only the receive button acts. It sends the key stored by the most recent SetCharacterViewOn.
	/// </summary>
	void Event_Click(string strName)
	{
		if (strName == _BtnReceiveName)
		{
			fcUIManager.m_HeroUI.p_scHeroCombineResultPanel.SelectResultHero(_characterKey);
		}
	}
}
