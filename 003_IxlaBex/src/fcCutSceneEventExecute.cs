/*
 * Carries out cut-scene events for one animated object. Init binds it to the first enabled clip on
 * its Animation component and to the fcCutSceneRoot at the top of its hierarchy. Each Event_
 * method then moves, shows, hides or animates either this object or a control object, or passes
 * values to the cut-scene and UI managers. SetControlObject has to run first, because the
 * ControlObject events do nothing while no control object is set. Names such as "attacker",
 * "target", "player2" or "enemy0" resolve through the root, and run and return events hand the
 * path to fcCutSceneEventRun while scaling clip speeds by the move speed. Update advances that run
 * each frame and puts every scaled speed back once it ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCutSceneEventExecute
{
	/// <summary>
	/// The class is not a component, so these mirror the object given to Init; both stay null if
	/// Init returned at its first check.
	/// </summary>
	private GameObject gameObject;
	private Transform transform;
	
	private fcCutSceneRoot _CutSceneRoot;
	/// <summary>
	/// First enabled state found in Init; a run sets its speed to the move speed, and Update resets
	/// it to 1 when the run ends.
	/// </summary>
	private AnimationState _EventAnimation;
	/// <summary>
	/// Set by the latest animation change; _Run and Event_ControlObject_ChangeAnimationSpeed
	/// rescale this clip.
	/// </summary>
	private AnimationState _CurrentAnimation;
	
	private GameObject _ControlObject;
	private fcAnimationController _aniController;
	
	private fcCutSceneEventInterface _CutSceneInterface;
	private fcCutSceneEventRun _EventRun = new fcCutSceneEventRun();
	/// <summary>
	/// Each entry holds a clip and its speed from before a run scaled it; Update restores and
	/// clears them all when the run ends.
	/// </summary>
	private List<KeyValuePair<AnimationState, float>> _listChangeSpeed = new List<KeyValuePair<AnimationState, float>>();
	
	public AnimationState p_CurrentAnimation { get { return _CurrentAnimation; } }
	public bool p_bRun { get { return _EventRun.p_bRun; } }
	
	public GameObject p_ControlObject { get { return _ControlObject; } }
	
	
	
	/// <summary>
	/// Returns with nothing set if gm has no Animation or the interface is null. Without an
	/// fcCutSceneRoot at the hierarchy root the object is deactivated, and name lookups later
	/// return null.
	/// </summary>
	public void Init(GameObject gm, fcCutSceneEventInterface cutSceneBase)
	{
		if(gm.GetComponent<Animation>() == null || cutSceneBase == null)
			return;
	
		_CutSceneInterface = cutSceneBase;
		
		gameObject = gm;
		transform = gm.transform;
	
		// Only the first enabled state is kept; if none is enabled, _EventAnimation stays null and
		// Update does nothing.
		foreach(AnimationState data in gameObject.GetComponent<Animation>())
		{
			if(!data.enabled)
				continue;
				
			_EventAnimation = data;
			break;
		}
		
		_CutSceneRoot = gameObject.transform.root.GetComponent<fcCutSceneRoot>();
		if(_CutSceneRoot == null)
		{
			gameObject.SetActive(false);
			return;
		}
	}
	
	/// <summary>
	/// Call once per frame: it steps the run, and on the frame the run arrives it restores speeds,
	/// then clears p_bEnd so the restore happens once per run.
	/// </summary>
	public void Update()
	{
		if(_EventAnimation == null)
			return;
		
		_EventRun.Update();
		
		if(_EventRun.p_bEnd)
		{
			// Example: after a run at speed 2 the event clip goes back to 1, and a control clip
			// raised from 1 to 2 returns to 1.
			_EventAnimation.speed = 1.0f;
			
			foreach(KeyValuePair<AnimationState, float> data in _listChangeSpeed)
			{
				data.Key.speed = data.Value;
			}
			_listChangeSpeed.Clear();
			
			_EventRun.p_bEnd = false;
		}
	}
	
	
	public void SetControlObject(string strControlName)
	{
		// Role names are tried first, then a child of this object with that name. If both fail,
		// the previous control object stays, and the controller is refetched for whichever object
		// is current.
		GameObject gmControl = _GetControlObjcet(strControlName);
		if(gmControl == null)
		{
			Transform tf = fcCutSceneUtil.GetChildTransform(transform, strControlName);
			if(tf != null)
				_ControlObject = tf.gameObject;
		}
		else
			_ControlObject = gmControl;
		
		_aniController = null;
		if(_ControlObject != null)
		{
			_aniController = _ControlObject.GetComponent<fcAnimationController>();
		}
	}
	
	public void Event_ControlObject_Attach_This()
	{
		if(_ControlObject == null)
			return;
		
		// Parenting and snapping to this object's pose makes the control object follow this one
		// until Event_ControlObject_Detachment.
		_ControlObject.transform.parent = transform;
		_ControlObject.transform.position = transform.position;
		_ControlObject.transform.rotation = transform.rotation;
	}
	
	public void Event_ControlObject_Detachment()
	{
		if(_ControlObject == null)
			return;
	
		_ControlObject.transform.parent = null;
	}
	
	public void Event_This_Move_ControlObject(string strChild)
	{
		if(_ControlObject == null)
			return;
		
		// An empty name means the control object itself; a name that matches no child leaves this
		// object where it is.
		Transform tf = _ControlObject.transform;
		if (strChild.Length > 0)
		{
			tf = fcCutSceneUtil.GetChildTransform(_ControlObject.transform, strChild);
			if (tf == null)
				return;
		}
		
		transform.position = tf.position;
	}
	
	public void Event_This_Rotate_ControlObject()
	{
		if(_ControlObject == null)
			return;
		
		transform.rotation = _ControlObject.transform.rotation;
	}
	
	public void Event_This_Active(string strChild)
	{
		Transform tf = gameObject.transform;
		if (strChild.Length > 0)
		{
			tf = fcCutSceneUtil.GetChildTransform(tf, strChild);
			if (tf == null)
				return;
		}
		
		tf.gameObject.SetActive(true);
		
		// Cameras under the newly active object are handed to the cut-scene manager.
		Camera[] arrCamera = tf.gameObject.GetComponentsInChildren<Camera>();
		if(arrCamera.Length > 0)
		{
			fcSingleton<fcCutSceneManager>.Instance.AddAciveCamera(arrCamera);
		}
	}
	
	public void Event_This_UnActive(string strChild)
	{
		Transform tf = gameObject.transform;
		if (strChild.Length > 0)
		{
			tf = fcCutSceneUtil.GetChildTransform(tf, strChild);
			if (tf == null)
				return;
		}
		
		tf.gameObject.SetActive(false);
		fcSingleton<fcCutSceneManager>.Instance.RemoveUnAciveCamera();
	}
	
	public void Event_Data(string strDataIndex)
	{
		if(_ControlObject == null)
			return;
		
		// The data comes from the manager and runs on the control object.
		fcCutSceneDataBase Data = fcSingleton<fcCutSceneManager>.Instance.GetData(strDataIndex);
		if(Data != null)
		{
			Data.Execute(_ControlObject);
		}
	}
	
	public void Event_Character_Data(string strDataIndex)
	{
		if(_ControlObject == null || _aniController == null)
			return;
	
		_aniController.ExecuteData(strDataIndex);
	}
	
	public void Event_Character_Data_Attach_This(string strDataIndex)
	{
		if(_ControlObject == null || _aniController == null)
			return;
		
		// The reverse of Event_Data: the data comes from the control object's controller but runs
		// on this object.
		fcCutSceneDataBase Data = _aniController.GetData(strDataIndex);
		if(Data != null)
		{
			Data.Execute(gameObject);
		}
	}
	
	public void Event_ControlObject_Rotate_Direction(string strDirectionObject)
	{
		if(_ControlObject == null)
			return;
		
		GameObject gmSearch = _GetControlObjcet(strDirectionObject);
		if(gmSearch == null)
			return;
		
		// The full 3D direction is used, so a height difference tilts the control object as well
		// as turning it.
		Vector3 vDir = gmSearch.transform.position - _ControlObject.transform.position;
		vDir.Normalize();
		
		
		_ControlObject.transform.rotation = Quaternion.LookRotation(vDir);
	}
	
	private void _ChangeAnimation(string strAnimation, bool bFade)
	{
		if(_ControlObject == null)
			return;
		
		// The controller is fetched here when SetControlObject found none; without one the change
		// is skipped.
		if(_aniController == null)
		{
			_aniController = _ControlObject.GetComponent<fcAnimationController>();
			if(_aniController == null)
				return;
		}
		
		// A fade plays with a 0.3 cross-fade, the NotFade form with none.
		if(bFade)
			_CurrentAnimation = _aniController.Play(strAnimation, string.Empty, 0.3f);
		else
			_CurrentAnimation = _aniController.Play(strAnimation, string.Empty, 0f);
		_aniController.SetCurrentCutSceneRoot(_CutSceneRoot);
		
		// During a run the new clip is scaled the way _Run scales the current one, and its old
		// speed is queued so Update can restore it. Example: a clip at 1 during a run at 1.5 plays
		// at 1.5, then returns to 1.
		if(_EventRun.p_bRun && _CurrentAnimation != null)
		{
			_listChangeSpeed.Add(new KeyValuePair<AnimationState, float>(_CurrentAnimation, _CurrentAnimation.speed));
			_CurrentAnimation.speed *= _EventAnimation.speed;
		}
	}
	
	public void Event_ControlObject_ChangeAnimation(string strAnimation)
	{
		_ChangeAnimation(strAnimation, true);
	}
	
	public void Event_ControlObject_ChangeAnimation_NotFade(string strAnimation)
	{
		_ChangeAnimation(strAnimation, false);
	}
	public void Event_ControlObject_ChangeAnimationSpeed(float fSpeed)
	{
		// Ignored during a run, so it cannot clash with the speeds Update restores.
		if(_EventRun.p_bRun || _ControlObject == null)
			return;
		
		if(_CurrentAnimation == null || _aniController == null)
			return;
		
		// The result is the controller's GetAnimationSpeed value for the clip times fSpeed, not
		// the clip's current speed times fSpeed.
		_CurrentAnimation.speed = _aniController.GetAnimationSpeed(_CurrentAnimation) * fSpeed;
	}
	
	public void Event_ControlObject_Run_Forward(string strFindName)
	{
		// All run events follow one pattern: SetRunInfo picks the destination and fails without a
		// control object or target, and only then is _Run applied. Forward stops short of the
		// target, Position runs onto it, Back goes past it, and _X2/_X3 double or triple that
		// offset.
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Forward))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Forward_X2(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Forward, 2.0f))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Forward_X3(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Forward, 3.0f))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Position))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Back(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Back))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Back_X2(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Back, 2.0f))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Back_X3(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Back, 3.0f))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Forward_Center(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Forward_Center))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Center(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Position_Center))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Run_Back_Center(string strFindName)
	{
		if(_EventRun.SetRunInfo(_ControlObject, _GetControlObjcet(strFindName), _CutSceneInterface.m_RunMoveSpeed, fcE_CutSceneRun_Type.Back_Center))
		{
			_Run(_CutSceneInterface.m_RunMoveSpeed);
		}
	}
	
	/// <summary>
	/// Places the control object along the target's forward. The offset is half the target
	/// collider's width plus half the control object's, times fAttach: widths 2 and 1 give 1.5, or
	/// 3 with fAttach 2. The target needs a Collider; the control object's is optional.
	/// </summary>
	private void _Warp_Forward(string strFindName, float fAttach)
	{
		if(_ControlObject == null)
			return;
		
		GameObject gmSearch = _GetControlObjcet(strFindName);
		if(gmSearch == null)
			return;
		
		float fDistance = gmSearch.transform.GetComponent<Collider>().bounds.size.x * 0.5f;
		if(_ControlObject.GetComponent<Collider>() != null)
			fDistance += _ControlObject.GetComponent<Collider>().bounds.size.x * 0.5f;
		
		fDistance *= fAttach;
		
		_ControlObject.transform.position = gmSearch.transform.position + gmSearch.transform.forward * fDistance;
	}
	
	public void Event_ControlObject_Warp_Forward(string strFindName)
	{
		_Warp_Forward(strFindName, 1.0f);
	}
	
	public void Event_ControlObject_Warp_Forward_X2(string strFindName)
	{
		_Warp_Forward(strFindName, 2.0f);
	}
	
	public void Event_ControlObject_Warp_Forward_X3(string strFindName)
	{
		_Warp_Forward(strFindName, 3.0f);
	}
	
	public void Event_ControlObject_Warp(string strFindName)
	{
		if(_ControlObject == null)
			return;
		
		GameObject gmSearch = _GetControlObjcet(strFindName);
		if(gmSearch == null)
			return;
		
		_ControlObject.transform.position = gmSearch.transform.position;
	}
	
	public void Event_ControlObject_Warp_Original_Position(string strFindName)
	{
		if(_ControlObject == null)
			return;
		
		// Unknown names give Vector3.zero, so the control object lands at the world origin.
		Vector3 vPosition = _GetReturnPosition(strFindName);
		
		_ControlObject.transform.position = vPosition;
	}
	
	/// <summary>
	/// Uses the same offset as _Warp_Forward, but places the control object behind the target.
	/// </summary>
	private void _Warp_Back(string strFindName, float fAttach)
	{
		if(_ControlObject == null)
			return;
		
		GameObject gmSearch = _GetControlObjcet(strFindName);
		if(gmSearch == null)
			return;
		
		float fDistance = gmSearch.transform.GetComponent<Collider>().bounds.size.x * 0.5f;
		if(_ControlObject.GetComponent<Collider>() != null)
			fDistance += _ControlObject.GetComponent<Collider>().bounds.size.x * 0.5f;
		
		fDistance *= fAttach;
		
		_ControlObject.transform.position = gmSearch.transform.position - gmSearch.transform.forward * fDistance;
	}
	
	public void Event_ControlObject_Warp_Back(string strFindName)
	{
		_Warp_Back(strFindName, 1.0f);
	}
	
	public void Event_ControlObject_Warp_Back_X2(string strFindName)
	{
		_Warp_Back(strFindName, 2.0f);
	}
	
	public void Event_ControlObject_Warp_Back_X3(string strFindName)
	{
		_Warp_Back(strFindName, 3.0f);
	}
	
	public void Event_ControlObject_Return(string strFindName)
	{
		// Runs to the saved attacker or target position, or to this object's position. The offset
		// from the run events is not used, so the move ends exactly on that point.
		if(_EventRun.SetRunInfo(_ControlObject, _GetReturnPosition(strFindName), _CutSceneInterface.m_ReturnMoveSpeed))
		{
			_Run(_CutSceneInterface.m_ReturnMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Return_Not_Rotate(string strFindName)
	{
		// Works like Event_ControlObject_Return, but the control object keeps its facing.
		if(_EventRun.SetRunInfo(_ControlObject, _GetReturnPosition(strFindName), _CutSceneInterface.m_ReturnMoveSpeed, false))
		{
			_Run(_CutSceneInterface.m_ReturnMoveSpeed);
		}
	}
	
	public void Event_ControlObject_Active(string strChild)
	{
		if(_ControlObject == null)
			return;
		
		Transform tf = _ControlObject.transform;
		if (strChild.Length > 0)
		{
			tf = fcCutSceneUtil.GetChildTransform(tf, strChild);
			if (tf == null)
				return;
		}
		
		tf.gameObject.SetActive(true);
		
		Camera[] arrCamera = tf.gameObject.GetComponentsInChildren<Camera>();
		if(arrCamera.Length > 0)
		{
			fcSingleton<fcCutSceneManager>.Instance.AddAciveCamera(arrCamera);
		}
	}
	
	public void Event_ControlObject_UnActive(string strChild)
	{
		if(_ControlObject == null)
			return;
		
		Transform tf = _ControlObject.transform;
		if (strChild.Length > 0)
		{
			tf = fcCutSceneUtil.GetChildTransform(tf, strChild);
			if (tf == null)
				return;
		}
		
		tf.gameObject.SetActive(false);
		fcSingleton<fcCutSceneManager>.Instance.RemoveUnAciveCamera();
	}
	
	public void Event_ControlObject_Render_Show(string strChild)
	{
		if(_ControlObject == null)
			return;
		
		Transform tf = _ControlObject.transform;
		// A name equal to the control object's own name selects the object itself, without
		// searching its children.
		if ((strChild.Length > 0) && (tf.name != strChild))
		{
			tf = fcCutSceneUtil.GetChildTransform(tf, strChild);
			if (tf == null)
				return;
		}
		
		
		Renderer[] arrRenderer = tf.gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer ele in arrRenderer)
		{
			ele.enabled = true;
		}
	}
	
	public void Event_ControlObject_Render_Hide(string strChild)
	{
		if(_ControlObject == null)
			return;
	
		Transform tf = _ControlObject.transform;
		if ((strChild.Length > 0) && (tf.name != strChild))
		{
			tf = fcCutSceneUtil.GetChildTransform(tf, strChild);
			if (tf == null)
				return;
		}
		
		Renderer[] arrRenderer = tf.gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer ele in arrRenderer)
		{
			ele.enabled = false;
		}
	}
	
	public void Event_ResetAttacker() 
	{
		// Restores the pose saved on the root. Event_UnAttackers_Move_Back overwrites the saved
		// position, so a reset after it goes to the team spot.
		GameObject gm = _CutSceneRoot.GetAttacker();
		if(gm != null)
		{
			gm.transform.position = _CutSceneRoot.p_vAttackerBackupPosition;
			gm.transform.rotation = _CutSceneRoot.p_qAttackerBackupRotation;
		}
	}
	
	public void Event_ResetTarget() 
	{
		GameObject gm = _CutSceneRoot.GetTarget();
		if(gm != null)
		{
			gm.transform.position = _CutSceneRoot.p_vTargetBackupPosition;
			gm.transform.rotation = _CutSceneRoot.p_qTargetBackupRotation;
		}
	}
	
	public void Event_UIVisible(int iActive)
	{
		// Only 1 shows the gauge; any other value hides it. Nothing is sent when the state already
		// matches.
		bool bActive = (iActive == 1);
		
		if(fcSingleton<fcCutSceneManager>.Instance.p_bUIVisible == bActive)
			return;
		
		fcSingleton<fcUIManager>.Instance.ShowHPGauge(bActive);
		fcSingleton<fcCutSceneManager>.Instance.p_bUIVisible = bActive;
	}
	
	public void Event_Damage(int iDamagePercent)
	{
		// Only stores the percent and this root on the manager; Event_ActionDamage writes the
		// queue field instead.
		fcSingleton<fcCutSceneManager>.Instance.p_iDamagePercent = iDamagePercent;
		fcSingleton<fcCutSceneManager>.Instance.p_DamageCutSceneRoot = _CutSceneRoot;
	}
	
	public void Event_ActionDamage(int iDamagePercent)
	{
		fcDebug.Log("[CutSceneEvent]ActionDamage - " + iDamagePercent, "CutScene");
		fcSingleton<fcCutSceneManager>.Instance.p_QueueDamage = iDamagePercent;
	}
	
	private void _Run(float fMoveSpeed)
	{
		// Saves the current clip's speed and multiplies it by fMoveSpeed, and plays the event clip
		// at fMoveSpeed; Update undoes both. Example: speed 2 makes a clip at 1 play at 2, then
		// return to 1.
		if(_CurrentAnimation != null)
		{
			_listChangeSpeed.Add(new KeyValuePair<AnimationState, float>(_CurrentAnimation, _CurrentAnimation.speed));
			_CurrentAnimation.speed *= fMoveSpeed;
		}
		
		_EventAnimation.speed = fMoveSpeed;
	}
	
	public void Event_UnAttackers_Move_Back()
	{
		// Each other player steps 1.5 units back along its own forward. The attacker moves to its
		// team's cut-scene spot, which becomes the saved position used by Return and Reset.
		GameObject gmAttacker = _CutSceneRoot.GetAttacker();
		if(gmAttacker == null)
			return;
		
		GameObject[] gmFind = _CutSceneRoot.GetPlayers();
		if(gmFind == null)
			return;
		
		foreach(GameObject data in gmFind)
		{
			if(data == gmAttacker)
				continue;
			
			if(data == null)
				continue;
			
			data.transform.position -= data.transform.forward * 1.5f;
		}
		
		gmAttacker.transform.position = fcSingleton<fcCutSceneManager>.Instance.GetTeamCutScenePosition(_CutSceneRoot.GetTeam());
		_CutSceneRoot.p_vAttackerBackupPosition = gmAttacker.transform.position;
	}
	
	public void Event_UnTargets_Move_Back()
	{
		GameObject gmTarget = _CutSceneRoot.GetTarget();
		if(gmTarget == null)
			return;
		
		GameObject[] gmFind = _CutSceneRoot.GetEnemys();
		if(gmFind == null)
			return;
		
		foreach(GameObject data in gmFind)
		{
			if(data == gmTarget)
				continue;
			
			if(data == null)
				continue;
			
			data.transform.position -= data.transform.forward * 1.5f;
		}
		
		// 1 - GetTeam() gives the other team index, so team 0 gives 1 and team 1 gives 0.
		gmTarget.transform.position = fcSingleton<fcCutSceneManager>.Instance.GetTeamCutScenePosition(1-_CutSceneRoot.GetTeam());
		_CutSceneRoot.p_vTargetBackupPosition = gmTarget.transform.position;
	}
	
	/* Util */
	
	private GameObject _GetControlObjcet(string strFindName)
	{
		// Returns null when Init found no root.
		if(_CutSceneRoot == null)
			return null;
		
		string strFindTemp = strFindName.ToLower();
		
		// Matching is case-insensitive: empty or "this" is this object, and "attacker" and
		// "target" come from the root. For a name containing "player" or "enemy", that word is
		// removed and the rest parsed as an index, so "Player2" gives GetPlayer(2). A remainder
		// that is not a number makes Convert.ToInt32 throw, and any other name gives null.
		if(strFindName.Length == 0 || (strFindTemp == "this"))
		{
			return gameObject;
		}
		else if(strFindTemp == "attacker")
		{
			return _CutSceneRoot.GetAttacker();
		}
		else if(strFindTemp == "target")
		{
			return _CutSceneRoot.GetTarget();
		}
		else if(strFindTemp.Contains("player"))
		{
			strFindTemp = strFindTemp.Replace("player",string.Empty);			
			int index = System.Convert.ToInt32(strFindTemp);
			
			return _CutSceneRoot.GetPlayer(index);
		}
		else if(strFindTemp.Contains("enemy"))
		{
			strFindTemp = strFindTemp.Replace("enemy",string.Empty);			
			int index = System.Convert.ToInt32(strFindTemp);
			
			return _CutSceneRoot.GetEnemy(index);
		}
		else 
		{
			return null;
		}
	}
	
	private Vector3 _GetReturnPosition(string strFindName, int temp = 0)
	{
		// Case-insensitive: "Attacker" and "Target" give the positions saved on the root, "This"
		// gives this object's current position, and anything else gives Vector3.zero.
		if(string.Compare(strFindName, "Attacker", true) == 0)
		{
			return _CutSceneRoot.p_vAttackerBackupPosition;
		}
		else if(string.Compare(strFindName, "Target", true) == 0)
		{
			return _CutSceneRoot.p_vTargetBackupPosition;
		}
		else if(string.Compare(strFindName, "This", true) == 0)
		{
			return gameObject.transform.position;
		}
		
		return Vector3.zero;
	}
	
	public void Event_UnAttacker_All_Hide()
	{
		// Hides every renderer on players other than the attacker, skipping null entries; nothing
		// happens when the attacker or the player list is missing.
		GameObject gmAttacker = _CutSceneRoot.GetAttacker();
		if(gmAttacker == null)
			return;
		
		GameObject[] gmFind = _CutSceneRoot.GetPlayers();
		if(gmFind == null)
			return;
		
		foreach(GameObject data in gmFind)
		{
			if(data == gmAttacker)
				continue;
			
			if(data == null)
				continue;
			
			Renderer[] arrRenderer = data.GetComponentsInChildren<Renderer>();
			foreach(Renderer ele in arrRenderer)
			{
				ele.enabled = false;
			}
		}
	}
	
	public void Event_UnTarget_All_Hide()
	{
		// Works like Event_UnAttacker_All_Hide, for enemies other than the target.
		GameObject gmTarget = _CutSceneRoot.GetTarget();
		if(gmTarget == null)
			return;
		
		GameObject[] gmFind = _CutSceneRoot.GetEnemys();
		if(gmFind == null)
			return;
		
		foreach(GameObject data in gmFind)
		{
			if(data == gmTarget)
				continue;
			
			if(data == null)
				continue;
			
			Renderer[] arrRenderer = data.GetComponentsInChildren<Renderer>();
			foreach(Renderer ele in arrRenderer)
			{
				ele.enabled = false;
			}
		}
	}
}
