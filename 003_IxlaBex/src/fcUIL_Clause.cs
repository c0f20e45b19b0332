/*
 * Shows the service terms, then the policy, before a callback runs. Start loads the terms text,
 * labels the buttons and shows either Accept alone or OK with Cancel, depending on the type
 * SetButtonType set. It then blocks UI input for one second and marks the clause UI as showing.
 * The first button click swaps in the policy text. A later click re-enables the login UI, hides
 * the whole dialog and runs the callback for Accept or OK. Escape closes the dialog without
 * running the callback.
 */
using UnityEngine;

public class fcUIL_Clause : MonoBehaviour {
	private const string _AcceptButton = "AcceptButton";
	private const string _ButtonOK     ="ButtonOK";
	private const string _ButtonCancel = "ButtonCancel";

	/// <summary>
	/// Runs only after the policy page, and only for Accept or OK.
	/// </summary>
	Callback _cb;
	/// <summary>
	/// Stays false while the terms page is shown and turns true once the policy page has been
	/// loaded.
	/// </summary>
	private bool 							_check_terms;
	/// <summary>
	/// Start reads this, so SetButtonType has to be called before Start runs for the choice to
	/// apply.
	/// </summary>
	private fcE_MESSAGEBOX_TYPE	_eButtonType = fcE_MESSAGEBOX_TYPE.OK;

    private void SetText(string file, UILabel uiText, UILabel top_lable)
    {
		TextAsset textAsset = fcSingleton<fcResourceManager>.Instance.Load(file, typeof(TextAsset)) as TextAsset;
        if (textAsset == null) 
        {
			// If the file cannot be loaded, the dialog is hidden and the label is left unchanged.
			fcDebug.LogError("Error Load Clause txt : " + file, "None");
            fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
			return;
        }
		fcDebug.Log("textAsset.text: " + textAsset.text.Length, "None");
		uiText.text = textAsset.text;

		// When a top label is given, the text is placed just below it; SetTermsText passes null,
		// so the text keeps its position.
		if( top_lable != null )
		{
			Vector3 pos = top_lable.transform.localPosition;
			pos.y -= top_lable.height;
			uiText.transform.localPosition = pos;
		}
				
		// The label grows in height to fit the whole text. Its collider and its parent's collider
		// are then updated to cover it so it can be dragged.
		uiText.overflowMethod = UILabel.Overflow.ResizeHeight;
		uiText.ResizeCollider();
		NGUITools.AddWidgetCollider(uiText.gameObject.transform.parent.gameObject);
	}

	void SetTermsText(string text_file)
	{
		UIDraggableCamera draggable = this.gameObject.GetComponentInChildren<UIDraggableCamera>();
		if( draggable != null )
		{
			// The drag camera goes back to its origin so each new text starts at the top.
			draggable.transform.localPosition = Vector3.zero;
		}

        UILabel uiText = null;
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Text_GameTerms", ref  uiText);
        SetText(text_file, uiText, null);
	}

 	void Start () 
	{
		_check_terms = false;
		SetTermsText("GameTermsText.txt");

		UnityEngine.GameObject goAccept = fcUIEventButtonClick.AddCompoent (gameObject, _AcceptButton);
		UnityEngine.GameObject goButtonOK = fcUIEventButtonClick.AddCompoent (gameObject, _ButtonOK);
		UnityEngine.GameObject goButtonCancel = fcUIEventButtonClick.AddCompoent (gameObject, _ButtonCancel);

		fcSingleton<fcUIManager>.Instance.SetUILabel (goAccept, fcSingleton<fcGameText>.Instance.GetText("Service_Accept"));
		fcSingleton<fcUIManager>.Instance.SetUILabel (goButtonOK, fcSingleton<fcGameText>.Instance.GetText("Service_Accept"));
		fcSingleton<fcUIManager>.Instance.SetUILabel (goButtonCancel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));

		UILabel scTitle = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject,"ClauseTitle",ref scTitle);
		scTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Login_ClauseTitle");

		fcSingleton<fcUIManager>.Instance.SetActive (goAccept, false);
		fcSingleton<fcUIManager>.Instance.SetActive (goButtonOK, false);
		fcSingleton<fcUIManager>.Instance.SetActive (goButtonCancel, false);
		if(_eButtonType == fcE_MESSAGEBOX_TYPE.OK)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(goAccept, true);
		}
		else if(_eButtonType == fcE_MESSAGEBOX_TYPE.OKCANCEL) 
		{
			fcSingleton<fcUIManager>.Instance.SetActive(goButtonOK, true);
			fcSingleton<fcUIManager>.Instance.SetActive(goButtonCancel, true);
		}
		
		UIAnchor scAnchor = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UIAnchor>(gameObject,"DragAnchor",ref scAnchor);
		if(scAnchor != null)
		{
			scAnchor.uiCamera = fcUIManager.m_LoginUI.gameObject.transform.parent.gameObject.GetComponent<Camera>();
		}

		UICamera.useInput = false;
		// Input comes back after one second through _UpdateUseInput, which Invoke calls by name.
		Invoke("_UpdateUseInput",1f);
		fcSingleton<fcUIManager>.Instance.p_ShowClauseUI = true;
	}


	void Event_Click (string strName) 
	{
		// The first click swaps in the policy text and returns, whichever button it was, Cancel
		// included.
		if (_check_terms == false)
		{
			SetTermsText("GamePolicyText.txt");
			_check_terms = true;
			return;
		}
		fcUIManager.m_LoginUI.EnableUI();
		fcSingleton<fcUIManager>.Instance.SetActive(transform.root.gameObject, false);
		fcSingleton<fcUIManager>.Instance.p_ShowClauseUI = false;
		// 서비스 약관에 동의하셨습니다.
		if (strName == _AcceptButton || strName == _ButtonOK)
		{
			// Callback Event....
			if(_cb != null)
			{
				_cb();
			}			
		}
	}
	public void SetButtonType(fcE_MESSAGEBOX_TYPE eButtonType, Callback cb)
	{
		_cb = cb;
		_eButtonType = eButtonType;
	}

	void _UpdateUseInput()
	{
		UICamera.useInput = true;
	}
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			// Closes the dialog the same way as a button, but runs no callback and leaves
			// _check_terms unchanged.
			fcUIManager.m_LoginUI.EnableUI();
			fcSingleton<fcUIManager>.Instance.SetActive(transform.root.gameObject, false);
			fcSingleton<fcUIManager>.Instance.p_ShowClauseUI = false;
		}
	}
}
