/*
 * Reads frame events for each animation from a "FrameInfo" XML root, turns them into lists sorted
 * by time, and replays them during playback by sending messages to a GameObject.
 * fcCharacterFrameData parses and writes the raw FrameAnimData/Frame nodes, and
 * fcCharacterFrameEvent holds that data along with cut-scene data read from the same root. Calls
 * must come in order: LoadData, then MakeFrameList to build the lists and speeds, then
 * SetFrameEvent when an animation starts, then Update every frame. An Index outside the fixed set
 * is treated as a cut-scene key, and its resource name is collected for preloading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One raw event: its time into the animation, its Index kind and an optional SubName argument.
/// </summary>
public class fcCharacterFrame
{
    public float m_fTime = 0.0f;
    public string m_strIndex = string.Empty;
    public string m_SubName = string.Empty;

    public fcCharacterFrame(float fTime, string strIndex, string strSubName)
    {
        m_fTime = fTime;
        m_strIndex = strIndex;
        m_SubName = strSubName;
    }
}

public class fcCharacterFrameAnimData
{
    public string m_strAnimName = string.Empty;
    public float m_fSpeed = 1.0f;
    public List<fcCharacterFrame> m_listFrame = new List<fcCharacterFrame>();

    public void Add(float fTime, string strIndexName, string strSubName)
    {
        m_listFrame.Add(new fcCharacterFrame(fTime, strIndexName, strSubName));
    }
}

public class fcCharacterFrameData
{
    public List<fcCharacterFrameAnimData> m_listAnimData = new List<fcCharacterFrameAnimData>();

    /// <summary>
    /// Clears earlier data first and returns true when there are no FrameAnimData children. It
    /// returns false at the first entry without a Name or the first frame without an Index, and the
    /// list keeps whatever was read before that point.
    /// </summary>
    public bool LoadData(string fileName, fcXmlNode rootNode)
    {
        m_listAnimData.Clear();
        List<fcXmlNode> listFrameAnimData = rootNode.GetChilds("FrameAnimData");
        if (listFrameAnimData == null)
            return true;
        foreach (fcXmlNode FrameAnimData in listFrameAnimData)
        {
            string strName = string.Empty;
            if (FrameAnimData.GetAttr("Name", ref strName) == false)
            {
                fcDebug.LogError("Not found name!(FrameAnimData)" + fileName);
                return false;
            }
            fcCharacterFrameAnimData AnimData = new fcCharacterFrameAnimData();
            AnimData.m_strAnimName = strName;
            FrameAnimData.GetAttr("Speed", ref AnimData.m_fSpeed);
            // The entry is added before its frames are read, so if a frame fails later, this entry
            // stays in the list with the frames read so far.
            m_listAnimData.Add(AnimData);

            List<fcXmlNode> listFrame = FrameAnimData.GetChilds("Frame");
            if (listFrame == null)
                continue;

            foreach (fcXmlNode Frame in listFrame)
            {
                float fTime = 0.0f;
                string strIndex = string.Empty;
                string strSubName = string.Empty;
                // Time is optional, and a frame without one keeps 0.
                Frame.GetAttr("Time", ref fTime);
                if (Frame.GetAttr("Index", ref strIndex) == false)
                {
                    fcDebug.LogError("Not found Index!(FrameAnimData)" + fileName);
                    return false;
                }
                Frame.GetAttr("SubName", ref strSubName);
                AnimData.Add(fTime, strIndex, strSubName);
            }
        }
        return true;
    }

    /// <summary>
    /// Writes the same node layout that LoadData reads. Speed and Time are written with
    /// float.ToString(), which uses the current culture's number format.
    /// </summary>
    public void SaveData(string fullPath)
    {
        fcXml xml = new fcXml();
        fcXmlNode rootNode = xml.CreateRootNode("FrameInfo");
        foreach (fcCharacterFrameAnimData data in m_listAnimData)
        {
            fcXmlNode animDataNode = rootNode.AddNode("FrameAnimData");
            animDataNode.AddAttribute("Name", data.m_strAnimName);
            animDataNode.AddAttribute("Speed", data.m_fSpeed.ToString());
            foreach (fcCharacterFrame frame in data.m_listFrame)
            {
                fcXmlNode frameNode = animDataNode.AddNode("Frame");
                frameNode.AddAttribute("Time", frame.m_fTime.ToString());
                frameNode.AddAttribute("Index", frame.m_strIndex);
                frameNode.AddAttribute("SubName", frame.m_SubName);
            }
        }
        xml.Save(fullPath);

        fcDebug.Log("Frame data save OK!");
    }
}

public class fcCharacterFrameEvent
{
    class fcFrameEventInfo
    {
        public float m_fTime = 0.0f;
        public string m_FuncName = string.Empty;
        public string m_strValue = string.Empty;
    }

    private fcCharacterFrameData _FrameData = new fcCharacterFrameData();
    private fcCutSceneData _CutSceneData = new fcCutSceneData();

    string _strLoadFileName = string.Empty;                                 // 로드된 파일이름(세이브때 쓰려고 남겨 놓음).
    Dictionary<string, float> _AnimationSpeedList = new Dictionary<string,float>();  // <애니메이션, Speed>
    /// <summary>
    /// Sorted events of the animation chosen by SetFrameEvent, or null if it has none.
    /// _iCurrentEvent is the next event to fire, and _fPrevTime is used to detect when the loop
    /// wraps.
    /// </summary>
    List<fcFrameEventInfo> _FrameEvent;
    /// <summary>
    /// Keyed by animation name and filled only by MakeFrameList.
    /// </summary>
    Dictionary<string, List<fcFrameEventInfo>> _FameList = new Dictionary<string, List<fcFrameEventInfo>>();
    float _fPrevTime = -1.0f;
    int _iCurrentEvent;

    /// <summary>
    /// Resets playback so the next Update starts at the first event. An unknown name leaves
    /// _FrameEvent null, and Update then does nothing.
    /// </summary>
    public void SetFrameEvent(string strAnimName) {
        _FrameEvent = null;
        _iCurrentEvent = 0;
        _fPrevTime = -1.0f;
        if ( _FameList.ContainsKey(strAnimName) )
            _FrameEvent = _FameList[strAnimName];
    }
    
    /// <summary>
    /// Resource names of the cut-scene entries that frames point to. Duplicates are not removed.
    /// </summary>
    List<string> _listPreloadNames = new List<string>();

    /// <summary>
    /// The path is reduced to its bare name plus ".xml", so "Char/Hero.bytes" becomes "Hero.xml".
    /// The results of the two loads are ignored, so true only means the name was not empty.
    /// </summary>
    public bool LoadData(string strFileName)
    {
        _strLoadFileName = strFileName;
        if (_strLoadFileName.Length == 0)
        {
            return false;
        }

        string fileName = Path.GetFileNameWithoutExtension(_strLoadFileName) + ".xml";
        fcXml xml =  new fcXml();
        xml.Load(fileName, true);
        fcXmlNode rootNode = xml.GetRootChild("FrameInfo");
        _FrameData.LoadData(fileName, rootNode);
        _CutSceneData.LoadData(rootNode);

        return true;
    }

    public void MakeFrameList() {
        string[] strNames = new string[0];
        MakeFrameList(strNames);
    }

    /// <summary>
    /// With a filter, the text after the last '_' in the animation name must equal one of the
    /// filter names: "Hero_Attack01" matches "Attack01". A name with no '_' gives index -1, so the
    /// whole name is compared. An empty filter accepts every animation.
    /// </summary>
    public void MakeFrameList(string[] strFilterAniNames) {
        foreach (fcCharacterFrameAnimData data in _FrameData.m_listAnimData) {
            if ( strFilterAniNames.Length > 0 ) {
                int iIndex = data.m_strAnimName.LastIndexOf('_');
                string strAccName = data.m_strAnimName.Substring(iIndex+1);

                bool bFound = false;
                foreach ( string strName in strFilterAniNames) {
                    if ( strAccName != strName )
                        continue;

                    bFound = true;
                    break;
                }

                if ( !bFound )
                    continue;
            }

            // A duplicate name, including one added by an earlier call, is logged and skipped.
            // Skipping also keeps the Add to _FameList below from throwing.
            if (_AnimationSpeedList.ContainsKey(data.m_strAnimName)) {
                fcDebug.LogError("Character Script Error! " + _strLoadFileName + "(" + data.m_strAnimName + ")");
                continue;
            }

            _AnimationSpeedList.Add(data.m_strAnimName, data.m_fSpeed);

            // Frame Event 시간순대로 정렬시킴.
            List<fcFrameEventInfo> FrameEventList = new List<fcFrameEventInfo>();
            foreach (fcCharacterFrame frame in data.m_listFrame) {
                fcFrameEventInfo fEvent = new fcFrameEventInfo();
                // Comparisons ignore case, and each kind maps to the handler name that Update
                // sends. Only Damage carries no value.
                if (string.Compare(frame.m_strIndex, "Damage", true) == 0)
                    fEvent.m_FuncName = "_Event_Damage";
                else if (string.Compare(frame.m_strIndex, "Active", true) == 0) {
                    fEvent.m_FuncName = "_Event_Active";
                    fEvent.m_strValue = frame.m_SubName;
                }
                else if (string.Compare(frame.m_strIndex, "EnableMesh", true) == 0) {
                    fEvent.m_FuncName = "_Event_EnableMesh";
                    fEvent.m_strValue = frame.m_SubName;
                }
                else if (string.Compare(frame.m_strIndex, "DisableMesh", true) == 0) {
                    fEvent.m_FuncName = "_Event_DisableMesh";
                    fEvent.m_strValue = frame.m_SubName;
                }
                else if (string.Compare(frame.m_strIndex, "EnableRender", true) == 0) {
                    fEvent.m_FuncName = "_Event_EnableRender";
                    fEvent.m_strValue = frame.m_SubName;
                }
                else if (string.Compare(frame.m_strIndex, "DisableRender", true) == 0) {
                    fEvent.m_FuncName = "_Event_DisableRender";
                    fEvent.m_strValue = frame.m_SubName;
                }
                else  {
                    // Any other Index is passed as the value of the cut-scene key, and its
                    // resource is queued for preloading when the key exists.
                    fEvent.m_FuncName = "_Event_FrameData";
                    fEvent.m_strValue = frame.m_strIndex;

                    fcCutSceneDataBase cut = _CutSceneData.GetData(frame.m_strIndex);
                    if ( cut != null ) {
                        string strSubResourceName = cut.GetResourceName();
                        if ( strSubResourceName.Length > 0 )
                            _listPreloadNames.Add(strSubResourceName);
                    }
                }

                fEvent.m_fTime = frame.m_fTime;
                FrameEventList.Add(fEvent);
            }
            // Update walks the list forward and stops at the first event that is later than the
            // current time, so the list must be in time order. List.Sort is not stable, so events
            // with equal times may change order.
            FrameEventList.Sort(
            (x, y) =>{ return x.m_fTime.CompareTo(y.m_fTime); });

            _FameList.Add(data.m_strAnimName, FrameEventList);
        }
    }

    /// <summary>
    /// An animation not built by MakeFrameList plays at speed 1.
    /// </summary>
    public float GetAnimSpeed(string strAnimName) {
        if ( !_AnimationSpeedList.ContainsKey(strAnimName) )
            return 1.0f;

        return _AnimationSpeedList[strAnimName];
    }

    public string[] GetResourceNames() {
        return _listPreloadNames.ToArray();
    }

    public void Update(GameObject gameObject, AnimationState animState)
    {
        if (animState == null || _FrameEvent == null)
            return;

        // Folds the state time into one loop: time 2.5 with length 1.0 gives iLoop 2 and fTime
        // 0.5.
        int iLoop = (int)(animState.time / animState.length);
        float fTime = animState.time - (iLoop*animState.length);

        if ((_FrameEvent != null) && (_iCurrentEvent < _FrameEvent.Count) )
        {
            // Fires, in order, every event whose time has been reached since the last one fired.
            // Several events can fire in a single frame.
            while (fTime >= _FrameEvent[_iCurrentEvent].m_fTime)
            {
                gameObject.SendMessage(_FrameEvent[_iCurrentEvent].m_FuncName, _FrameEvent[_iCurrentEvent].m_strValue);
                _iCurrentEvent++;
                // Leaving here keeps the while test from reading past the end of the list.
                if (_iCurrentEvent >= _FrameEvent.Count)             // 끝까지 진행되면 나감.
                    break;
            }
        }

        // A drop in fTime means the clip wrapped, so the index goes back to 0. Events due in that
        // first partial frame fire on the next Update.
        if (fTime < _fPrevTime)
            _iCurrentEvent = 0;

        _fPrevTime = fTime;
    }

    /// <summary>
    /// An unknown key does nothing.
    /// </summary>
    public void Execute_FrameData(string strIndex, GameObject gameObject) {
        fcCutSceneDataBase cut = _CutSceneData.GetData(strIndex);
        if ( cut == null )
            return;

        cut.Execute(gameObject);
    }

    public fcCutSceneDataBase GetData(string strIndex) {
        return _CutSceneData.GetData(strIndex);
    }
}
