/*
 * Turns a cut-scene XML description into a table of typed action objects, then lets callers look
 * entries up and list the resources they need. fcCutSceneData.LoadData reads each Data child and
 * builds the subclass named by its Type attribute. That subclass parses its own attributes, and
 * the entry is stored keyed by the hash of its Index string. Later, each fcCutSceneDataBase
 * subclass acts in Execute: it either spawns an effect, object or sound around a parent
 * GameObject, or adds a shake or post-process component to the cut-scene manager's current camera.
 * GetLoadResource and GetLoadResourceNames gather what the loaded entries declare they need.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;



/// <summary>
/// Holds one cut-scene's entries. LoadData must run before GetData or the resource queries return
/// anything, and each LoadData call replaces the previous contents.
/// </summary>
public class fcCutSceneData
{
    /// <summary>
    /// Keyed by m_strIndexName.GetHashCode() rather than by the string itself, so GetData must hash
    /// its argument the same way.
    /// </summary>
    Dictionary<int, fcCutSceneDataBase> _mapCutSceneDatas = new Dictionary<int, fcCutSceneDataBase>();
    /// <summary>
    /// True before any load, and also after a load whose root had no Data children.
    /// </summary>
    public bool IsEmpty()
    {
        return (0 == _mapCutSceneDatas.Count);
    }

    /// <summary>
    /// Only the file name of strXmlName is kept and its extension is forced to .xml, e.g.
    /// "Data/Cut01.txt" becomes "Cut01.xml". The root child named strRootName is then handed to the
    /// node overload.
    /// </summary>
    public bool LoadData(string strXmlName, string strRootName)
    {
        string strPath = System.IO.Path.GetFileNameWithoutExtension(strXmlName) + ".xml";

        fcXml xmlData = new fcXml();
        xmlData.Load(strPath, true);

        fcXmlNode xmlNode = xmlData.GetRootChild(strRootName);

        return LoadData(xmlNode);
    }

    /// <summary>
    /// Returns false at the first Data node that lacks Type or Index, names an unknown Type, or
    /// fails its subclass LoadData. Entries added before that point stay in the table, because it
    /// is cleared only at the start.
    /// </summary>
    public bool LoadData(fcXmlNode rootNode)
    {
        _mapCutSceneDatas.Clear();

        List<fcXmlNode> listSceneData = rootNode.GetChilds("Data");
        // A root with no Data children counts as success and leaves the table empty.
        if (null == listSceneData)
        {
            return true;
        }

        foreach (fcXmlNode node in listSceneData)
        {
            string strType = string.Empty;
            if (false == node.GetAttr("Type", ref strType))
            {
                fcDebug.LogError("Not found type!(CutSceneData)", "None");
                return false;
            }

            string strIndex = string.Empty;
            if (false == node.GetAttr("Index", ref strIndex))
            {
                fcDebug.LogError("Not found Index!(CutSceneData)", "None");
                return false;
            }

            // Type picks the subclass. _AllocSceneData logs and returns null for unknown names,
            // which aborts the whole load.
            fcCutSceneDataBase sceneData = _AllocSceneData(strType);
            if (null == sceneData || false == sceneData.LoadData(node))
            {
                return false;
            }

            // The Index is assigned only after the subclass has parsed the node, and it becomes
            // the lookup key.
            sceneData.m_strIndexName = strIndex;
            int idxHashCode = sceneData.m_strIndexName.GetHashCode();
            // An entry whose Index hashes to an existing key is logged and dropped; the first one
            // loaded is kept and loading continues.
            if (_mapCutSceneDatas.ContainsKey(idxHashCode))
            {
                fcDebug.LogError("Overlap! CutScene Index!!" + sceneData.m_strIndexName, "None");
            }
            else
            {
                _mapCutSceneDatas.Add(idxHashCode, sceneData);
            }
        }

        return true;
    }

    /// <summary>
    /// Case-insensitive ordinal match, so "effect" and "EFFECT" both select the Effect type.
    /// </summary>
    private bool _Compare(string typeName, string typeCompareName)
    {
        return (0 == string.Compare(typeName, typeCompareName, System.StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Every test runs, but the names differ from one another even ignoring case ("Motionblur" is
    /// shorter than "MotionblurEx"), so at most one can match.
    /// </summary>
    private fcCutSceneDataBase _AllocSceneData(string typeName)
    {
        fcCutSceneDataBase cutSceneData = null;
        if ( _Compare(typeName, "Effect") )
            cutSceneData = new fcCutSceneDataEffect();

        if ( _Compare(typeName, "Sound") )
            cutSceneData = new fcCutSceneDataSound();

        if ( _Compare(typeName, "Object") )
            cutSceneData = new fcCutSceneDataGameObject();

        if (_Compare(typeName, "Trail"))
            cutSceneData = new fcCutSceneDataTrail();

        if ( _Compare(typeName, "Distort") )
            cutSceneData = new fcCutSceneDataDistort();


        if ( _Compare(typeName, "Motionblur") )
            cutSceneData = new fcCutSceneDataMotionBlur();

        if (_Compare(typeName, "MotionblurEx"))
            cutSceneData = new fcCutSceneDataMotionBlurEx();

        if ( _Compare(typeName, "CameraShake") )
            cutSceneData = new fcCutSceneDataCameraShake();

        if (null == cutSceneData)
        {
            fcDebug.LogError("Error Scene Data Type : " + typeName, "None");
        }

        return cutSceneData;
    }

    /// <summary>
    /// Hashes strIndex the same way LoadData did. An index that was never loaded, or was dropped as
    /// a duplicate, yields null.
    /// </summary>
    public fcCutSceneDataBase GetData(string strIndex)
    {
        int idxHashCode = strIndex.GetHashCode();
        if (false == _mapCutSceneDatas.ContainsKey(idxHashCode))
            return null;

        return _mapCutSceneDatas[idxHashCode];
    }

    /// <summary>
    /// Adds one Type per entry that reports one, in the table's enumeration order with repeats
    /// kept, e.g. two Effect entries give two GameObject types. CameraShake, Distort and both
    /// motion blur entries add nothing.
    /// </summary>
    public Type[] GetLoadResource()
    {
        List<Type> findTypes = new List<Type>();

        foreach (var sceneData in _mapCutSceneDatas)
        {
            Type type = sceneData.Value.GetResourceType();
            if (null != type)
            {
                findTypes.Add(type);
            }
        }

        return findTypes.ToArray();
    }

    /// <summary>
    /// Built separately from GetLoadResource and filtered by empty name rather than null type, so
    /// the two arrays need not line up: a Sound entry with an empty Name adds AudioClip to one
    /// array but nothing to the other.
    /// </summary>
    public string[] GetLoadResourceNames()
    {
        List<string> findNames = new List<string>();

        foreach (var sceneData in _mapCutSceneDatas)
        {
            string strName = sceneData.Value.GetResourceName();
            if (0 < strName.Length)
            {
                findNames.Add(strName);
            }
        }

        return findNames.ToArray();
    }
}






/// <summary>
/// Contract for one cut-scene action. LoadData parses the node's attributes into the instance and
/// Execute performs the action. The two resource methods report what should be preloaded, where an
/// empty name or a null type means nothing.
/// </summary>
public abstract class fcCutSceneDataBase
{
    /// <summary>
    /// Set by fcCutSceneData after LoadData succeeds, from the node's Index attribute.
    /// </summary>
    public string m_strIndexName = string.Empty;

    public abstract bool LoadData(fcXmlNode xmlNode);
    public abstract void Execute(GameObject parent);

    public abstract string GetResourceName();
    public abstract Type GetResourceType();
}



/// <summary>
/// Shakes the current cut-scene camera by configuring an fcCutSceneCameraShake component on it.
/// </summary>
public class fcCutSceneDataCameraShake : fcCutSceneDataBase
{
    public const string TYPE_NAME = "CameraShake";

    /// <summary>
    /// These initial values are what the parameterless constructor leaves in place, and they are
    /// what LoadData hands to GetAttr by ref.
    /// </summary>
    float           _fPhaseH                        = 0.0f;
    float           _fPhaseV                        = 0.0f;

    float           _fLifeTime                      = 1.0f;
    float           _fAmpH                          = 0.1f;
    float           _fFreqH                         = 5.0f;
    float           _fAmpV                          = 0.1f;
    float           _fFreqV                         = 5.0f;



    public fcCutSceneDataCameraShake()
    {
    }

    /// <summary>
    /// Builds a shake in code without an XML node. The arguments map one-to-one onto the fields
    /// that Execute passes to SetShakeInfo.
    /// </summary>
    public fcCutSceneDataCameraShake(float fLifeTime, float fAmpH, float fFreqH, float fPhaseH, float fAmpV, float fFreqV, float fPhaseV)
    {
        _fLifeTime = fLifeTime;
        _fAmpH = fAmpH;
        _fFreqH = fFreqH;
        _fPhaseH = fPhaseH;
        _fAmpV = fAmpV;
        _fFreqV = fFreqV;
        _fPhaseV = fPhaseV;
    }

    /// <summary>
    /// GetAttr results are ignored and the method always returns true, so no attribute here can
    /// fail the load.
    /// </summary>
    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Life", ref _fLifeTime);
        xmlNode.GetAttr("AmpH", ref _fAmpH);
        xmlNode.GetAttr("FreqH", ref _fFreqH);
        xmlNode.GetAttr("PhaseH", ref _fPhaseH);

        xmlNode.GetAttr("AmpV", ref _fAmpV);
        xmlNode.GetAttr("FreqV", ref _fFreqV);
        xmlNode.GetAttr("PhaseV", ref _fPhaseV);

    
        return true;
    }

    public override void Execute(GameObject parent)
    {
        // Without a current camera the shake is silently skipped.
        Camera cameraToUse = fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera;
        if ( null == fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera)
        {
            return;
        }

        // Reuses an existing shake component, so repeated shakes reconfigure one component instead
        // of stacking several.
        fcCutSceneCameraShake cameraShake = cameraToUse.gameObject.GetComponent<fcCutSceneCameraShake>();
        if (null == cameraShake)
        {
            cameraShake = cameraToUse.gameObject.AddComponent<fcCutSceneCameraShake>();
        }

        cameraShake.SetShakeInfo(_fLifeTime, _fAmpH, _fFreqH, _fPhaseH, _fAmpV, _fFreqV, _fPhaseV);
    }

    public override string GetResourceName()
    {
        return string.Empty;
    }

    public override Type GetResourceType()
    {
        return null;
    }
}


/// <summary>
/// Requests a screen distortion at the parent's position through the camera's fcCutScenePostFX
/// host.
/// </summary>
public class fcCutSceneDataDistort : fcCutSceneDataBase
{
    public const string TYPE_NAME = "Distort";

    bool    _bCenter	    = false;
	float   _fScale	        = 1.0f;
	float   _fDistort	    = 1.0f;
	float   _fWave	        = 10.0f;
	float   _fLife	        = 1.0f;

    public fcCutSceneDataDistort()
    {
    }

    /// <summary>
    /// Center accepts "true" in any case. Any other value, or a missing attribute, leaves the
    /// distortion tracking the parent's position.
    /// </summary>
    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Scale", ref _fScale);
        xmlNode.GetAttr("DistortValue", ref _fDistort);
        xmlNode.GetAttr("Wave", ref _fWave);
        xmlNode.GetAttr("Life", ref _fLife);

        // Center
        string strIsCenter = "false";
        xmlNode.GetAttr("Center", ref strIsCenter);
        _bCenter = (0 == string.Compare(strIsCenter, "true", System.StringComparison.OrdinalIgnoreCase));

        return true;
    }

    public override void Execute(GameObject parent)
    {
		// Runs only at high graphic quality; at any other setting the distortion is skipped.
		if (fcSingleton<fcUserConfig>.Instance.m_eGraphicQuality != fcUserConfig.GRAPHIC_QUALITY.GRAPHIC_QUALITY_HIGH)
			return;
		
		
        Camera cameraToUse = fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera;
        if (null == fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera)
        {
            return;
        }

        // The host component is created on first use and shared with the motion blur entries.
        fcCutScenePostFX fxScript = cameraToUse.gameObject.GetComponent<fcCutScenePostFX>();
        if (null == fxScript)
        {
            fxScript = cameraToUse.gameObject.AddComponent<fcCutScenePostFX>();
        }
		
		// _bCenter arrives as bNoPos, so true pins the effect to the screen centre and false
		// tracks the parent's world position every frame.
		fxScript.AddDistort(parent.transform.position, _fScale, _fDistort, _fWave, _fLife, _bCenter);
    }

    public override string GetResourceName()
    {
        return string.Empty;
    }

    public override Type GetResourceType()
    {
        return null;
    }
}


/// <summary>
/// Spawns a named effect through g_EffectManager at a bone of the parent, optionally detaching it
/// and scheduling its destruction.
/// </summary>
public class fcCutSceneDataEffect : fcCutSceneDataBase
{
    public const string TYPE_NAME = "Effect";

    float _fLifeTime = 0.0f;
    string _strEffectName = string.Empty;
    string _strBoneName = string.Empty;
    Vector3 _vLocalPosition = Vector3.zero;
    Quaternion _qLocalRotation = Quaternion.identity;
    /// <summary>
    /// True keeps the effect parented to the bone so it moves with it; false leaves it at its spawn
    /// pose in world space.
    /// </summary>
    bool _bFollow = true;

    public fcCutSceneDataEffect()
    {
    }

    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Name", ref _strEffectName);
        xmlNode.GetAttr("Bone", ref _strBoneName);
        xmlNode.GetAttr("Life", ref _fLifeTime);

        string strValue = string.Empty; 
        // Only "true" in any case enables following. Any other value present disables it, and a
        // missing attribute keeps the default of true.
        if (xmlNode.GetAttr("Follow", ref strValue))
        {
            _bFollow = (0 == string.Compare(strValue, "true", StringComparison.OrdinalIgnoreCase));
        }

        string strPosition = string.Empty;
        // Pos is three slash-separated numbers parsed with the current culture, e.g. "0/1.5/-2"
        // gives (0, 1.5, -2). Any other part count keeps the zero offset, and a non-numeric part
        // makes Convert.ToSingle throw.
        if (xmlNode.GetAttr("Pos", ref strPosition))
        {
            string[] splits = strPosition.Split('/');
            if (3 == splits.Length)
            {
                _vLocalPosition = new Vector3(Convert.ToSingle(splits[0]), Convert.ToSingle(splits[1]), Convert.ToSingle(splits[2]));
            }
        }

        string strRotation = string.Empty;
        // Rot uses the same three-part format, read as Euler angles in degrees, e.g. "0/90/0"
        // turns a quarter around Y.
        if (xmlNode.GetAttr("Rot", ref strRotation))
        {
            string[] splits = strRotation.Split('/');
            if (3 == splits.Length)
            {
                _qLocalRotation = Quaternion.Euler(Convert.ToSingle(splits[0]), Convert.ToSingle(splits[1]), Convert.ToSingle(splits[2]));
            }
        }

        return true;
    }

    public override void Execute(GameObject parent)
    {
        // When the effect manager returns null, the action does nothing.
        fcEffectObject loadedObject = g_EffectManager.CreateEffect(_strEffectName, 1.0f);
        if (null == loadedObject) return;

        Transform boneTransform = parent.transform;
        // With a bone name, the anchor is the first transform with exactly that name among the
        // parent and its descendants; GetComponentsInChildren includes the parent itself. If
        // nothing matches, the parent stays the anchor.
        if (0 < _strBoneName.Length)
        {
            Transform[] childTransforms = parent.GetComponentsInChildren<Transform>();
            foreach (Transform childTransform in childTransforms)
            {
                if (childTransform.name != _strBoneName)
                    continue;

                boneTransform = childTransform;
                break;
            }
        }

        // Parenting first makes the Pos and Rot values below act as offsets in the bone's space.
        loadedObject.gameObject.transform.parent = boneTransform;

        loadedObject.gameObject.transform.position = boneTransform.position;
        loadedObject.gameObject.transform.rotation = boneTransform.rotation;

        loadedObject.gameObject.transform.localPosition = _vLocalPosition;
        loadedObject.gameObject.transform.localRotation = _qLocalRotation;

        // Detaching after placement keeps the world pose reached from the bone, but the effect no
        // longer follows it.
        if (false == _bFollow)
        {
            loadedObject.gameObject.transform.parent = null;
        }

        // Auto Destroy
        if (0.0f < _fLifeTime)
        {
            // Only a positive Life schedules destruction here; zero (the default) or a negative
            // value sets nothing.
            loadedObject.SetDestroyLoop(_fLifeTime);
        }
    }

    /// <summary>
    /// Directory and extension are dropped and .prefab appended, e.g. "fx/Hit01" gives
    /// "Hit01.prefab". An empty Name still yields ".prefab", which passes the caller's non-empty
    /// filter.
    /// </summary>
    public override string GetResourceName()
    {
        return System.IO.Path.GetFileNameWithoutExtension(_strEffectName) + ".prefab";
    }

    public override Type GetResourceType()
    {
        return typeof(GameObject);
    }
}

/// <summary>
/// Uses the same placement rules as the Effect entry, but instantiates a prefab from
/// fcResourceManager and removes it with Unity's delayed Destroy.
/// </summary>
public class fcCutSceneDataGameObject : fcCutSceneDataBase
{
    public const string TYPE_NAME = "Object";

    float _fLifeTime = 0.0f;
    string _strObjectName = string.Empty;
    string _strBoneName = string.Empty;
    Vector3 _vLocalPosition = Vector3.zero;
    Quaternion _qLocalRotation = Quaternion.identity;
    bool _bFollow = true;

    public fcCutSceneDataGameObject()
    {
    }

    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Name", ref _strObjectName);
        xmlNode.GetAttr("Bone", ref _strBoneName);
        xmlNode.GetAttr("Life", ref _fLifeTime);

        string strValue = string.Empty;
        if (xmlNode.GetAttr("Follow", ref strValue))
        {
            _bFollow = (0 == string.Compare(strValue, "true", StringComparison.OrdinalIgnoreCase));
        }

        string strPosition = string.Empty;
        if (xmlNode.GetAttr("Pos", ref strPosition))
        {
            string[] splits = strPosition.Split('/');
            if (3 == splits.Length)
            {
                _vLocalPosition = new Vector3(Convert.ToSingle(splits[0]), Convert.ToSingle(splits[1]), Convert.ToSingle(splits[2]));
            }
        }

        string strRotation = string.Empty;
        if (xmlNode.GetAttr("Rot", ref strRotation))
        {
            string[] splits = strRotation.Split('/');
            if (3 == splits.Length)
            {
                _qLocalRotation = Quaternion.Euler(Convert.ToSingle(splits[0]), Convert.ToSingle(splits[1]), Convert.ToSingle(splits[2]));
            }
        }

        return true;
    }

    public override void Execute(GameObject parent)
    {
        Transform boneTransform = parent.transform;
        if (0 < _strBoneName.Length)
        {
            Transform[] childTransforms = parent.GetComponentsInChildren<Transform>();
            foreach (Transform childTransform in childTransforms)
            {
                if (childTransform.name != _strBoneName)
                    continue;

                boneTransform = childTransform;
                break;
            }
        }

        // LoadPrefab receives Name exactly as written, while GetResourceName reports it reduced to
        // the file name plus .prefab.
        GameObject loadedObject = (GameObject)(GameObject.Instantiate(fcSingleton<fcResourceManager>.Instance.LoadPrefab(_strObjectName)));
        loadedObject.transform.parent = boneTransform;

        loadedObject.transform.position = boneTransform.position;
        loadedObject.transform.rotation = boneTransform.rotation;

        loadedObject.transform.localPosition = _vLocalPosition;
        loadedObject.transform.localRotation = _qLocalRotation;

        if (false == _bFollow)
        {
            loadedObject.transform.parent = null;
        }

        // Auto Destroy
        if (0.0f < _fLifeTime)
        {
            // Unity destroys the object _fLifeTime seconds later; zero or a negative value keeps
            // it until something else removes it.
            GameObject.Destroy(loadedObject, _fLifeTime);            
        }
    }

    public override string GetResourceName()
    {
        return System.IO.Path.GetFileNameWithoutExtension(_strObjectName) + ".prefab";
    }

    public override Type GetResourceType()
    {
        return typeof(GameObject);
    }
}


/// <summary>
/// Starts, or restarts, a radial motion blur on the current camera at high graphic quality.
/// </summary>
public class fcCutSceneDataMotionBlur : fcCutSceneDataBase
{
    public const string TYPE_NAME = "Motionblur";

    bool    _bCenter                    = false;

    /// <summary>
    /// Passed to fcCutScenePostMotionBlur as the blur interval, the fade-in rate and the fade-out
    /// rate.
    /// </summary>
    float   _fInterval                  = 1.0f;
    float   _fFadeStart                 = 1.0f;
    float   _fFadeEnd                   = 1.0f;

    public fcCutSceneDataMotionBlur()
    {

    }

    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Interval", ref _fInterval);
        xmlNode.GetAttr("FadeStart", ref _fFadeStart);
        xmlNode.GetAttr("FadeEnd", ref _fFadeEnd);

        // Center
        string strIsCenter = "false";
        // As with Distort, Center set to true fixes the blur at the screen centre instead of
        // tracking the parent.
        xmlNode.GetAttr("Center", ref strIsCenter);
        _bCenter = (0 == string.Compare(strIsCenter, "true", System.StringComparison.OrdinalIgnoreCase));

        return true;
    }

    public override void Execute(GameObject parent)
    {
		if (fcSingleton<fcUserConfig>.Instance.m_eGraphicQuality != fcUserConfig.GRAPHIC_QUALITY.GRAPHIC_QUALITY_HIGH)
			return;
		
        Camera cameraToUse = fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera;
        if (null == fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera)
        {
            return;
        }

        fcCutScenePostFX fxScript = cameraToUse.gameObject.GetComponent<fcCutScenePostFX>();
        if (null == fxScript)
        {
            fxScript = cameraToUse.gameObject.AddComponent<fcCutScenePostFX>();
        }

        // Unlike Distort, a blur already running on the camera is reset with these values rather
        // than left alone.
        fxScript.AddMotionBlur(parent.transform.position, _fInterval, _fFadeStart, _fFadeEnd, _bCenter);
    }

    public override string GetResourceName()
    {
        return string.Empty;
    }

    public override Type GetResourceType()
    {
        return null;
    }

}

/// <summary>
/// Adds the frame-history blur, which blends earlier frames, for _fLife seconds. The request is
/// dropped at lower graphic quality or while one is already active.
/// </summary>
public class fcCutSceneDataMotionBlurEx : fcCutSceneDataBase
{
    public const string TYPE_NAME = "MotionblurEx";

    /// <summary>
    /// Seconds between captured history frames.
    /// </summary>
    float   _fChangeTime                 = 0.05f;
    float   _fLife                      = 1.0f;

    public fcCutSceneDataMotionBlurEx()
    {

    }

    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Time", ref _fChangeTime);
        xmlNode.GetAttr("Life", ref _fLife);

        return true;
    }

    public override void Execute(GameObject parent)
    {
		if (fcSingleton<fcUserConfig>.Instance.m_eGraphicQuality != fcUserConfig.GRAPHIC_QUALITY.GRAPHIC_QUALITY_HIGH)
			return;
		
        Camera cameraToUse = fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera;
        if (null == fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera)
        {
            return;
        }

        fcCutScenePostFX fxScript = cameraToUse.gameObject.GetComponent<fcCutScenePostFX>();
        if (null == fxScript)
        {
            fxScript = cameraToUse.gameObject.AddComponent<fcCutScenePostFX>();
        }

        // Takes no position, because this blur works on whole frames.
        fxScript.AddMotionBlurEx(_fChangeTime, _fLife);
    }



    public override string GetResourceName()
    {
        return string.Empty;
    }

    public override Type GetResourceType()
    {
        return null;
    }

}


/// <summary>
/// Plays a named sound through fcSoundManager and reports it as an AudioClip to preload.
/// </summary>
public class fcCutSceneDataSound : fcCutSceneDataBase
{
    public const string TYPE_NAME = "Sound";

    string _strSoundName = string.Empty;
    float _fVolume = 1.0f;

    public fcCutSceneDataSound()
    {

    }

    public override bool LoadData(fcXmlNode xmlNode)
    {
        xmlNode.GetAttr("Name", ref _strSoundName);
        xmlNode.GetAttr("Volume", ref _fVolume);

        return true;
    }

    public override void Execute(GameObject parent)
    {
        fcSingleton<fcSoundManager>.Instance.PlaySound(_strSoundName, _fVolume, false, true);
    }

    /// <summary>
    /// Returns the raw Name, not reduced like the prefab names, so an empty Name is filtered out by
    /// GetLoadResourceNames.
    /// </summary>
    public override string GetResourceName()
    {
        return _strSoundName;
    }

    public override Type GetResourceType()
    {
        return typeof(AudioClip);
    }
}
