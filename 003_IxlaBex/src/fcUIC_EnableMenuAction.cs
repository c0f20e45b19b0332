/*
 * Plays a one-time presentation on a menu button, such as an unlock: the button is raised, moved
 * away, shows a message and then returns to where it started. Setting one of the two public flags
 * starts it on the next Update, which calls BeginAction or BeginActionInvisible. Both raise the
 * left-button UI through the UI manager, turn off this button's click components and all NGUI
 * input, and start a coroutine. Each coroutine ends by calling EndAction, which undoes those
 * changes. Awake records the start position and builds the hidden message box that both coroutines
 * size and fade.
 */
using UnityEngine;
using System.Collections;

public class fcUIC_EnableMenuAction : MonoBehaviour
{
	private GameObject	_goTarget	= null;
	/// <summary>
	/// Grandparent of this button, set in Awake. It is raised as a popup for the length of the
	/// action.
	/// </summary>
	private GameObject	_goLeftButtonUI	= null;
	/// <summary>
	/// Parent of _goLeftButtonUI as found in Awake. EndAction passes it back to ShowPopupUI.
	/// </summary>
	private GameObject	_goParent	= null;
	/// <summary>
	/// Local position at Awake. Both coroutines move the button away and bring it back to this
	/// point.
	/// </summary>
	private Vector3		_originalPosition;

	private UILabel		_scMessage	= null;
	private GameObject	_goMessageBG	= null;

	private TweenPosition	_tp	= null;
	private TweenColor		_tc	= null;
	/// <summary>
	/// One-shot triggers: Update clears a flag before acting on it, so setting it once gives one
	/// run. If both are set in the same frame, the visible action runs and the invisible flag waits
	/// until a later frame.
	/// </summary>
	public bool _isEnablePlayAction = false;
	public bool _isEnablePlayActionInvisible = false;
	/// <summary>
	/// True from BeginAction or BeginActionInvisible until EndAction runs at the end of the
	/// coroutine.
	/// </summary>
	private bool _isPlayingAction = false;	

	/// <summary>
	/// Length of both colour tweens in PlayAnimation.
	/// </summary>
	private float	_duration	= 1.0f;	
	/// <summary>
	/// Text placed in the label only once the button has reached its raised position.
	/// </summary>
	public string	_strUnlockMessage	= string.Empty;

    /// <summary>
    /// One cached instance, reused by every per-frame wait loop below.
    /// </summary>
    private WaitForEndOfFrame	_waitForEndOfFrame	= new WaitForEndOfFrame();

	// --------------------------------------------------------------------
	// 프로퍼티
	// --------------------------------------------------------------------
	public bool p_IsPlaying
	{
		get	{ return (_goTarget != null); }
	}

	public bool isPlayingAction
	{
		get	{ return (_isPlayingAction); }
	}

	// --------------------------------------------------------------------
	/// mono let's get strarted
    private void Awake()
    {		
		// The button sits two levels below the left-button UI root, whose parent may be none (the scene UI's top).
		_goLeftButtonUI = gameObject.transform.parent.gameObject.transform.parent.gameObject;
		_goParent = _goLeftButtonUI.transform.parent != null ? _goLeftButtonUI.transform.parent.gameObject : null;
		_originalPosition = gameObject.transform.localPosition;

        if (_goMessageBG == null)
        {
            // The background goes under the "Background" child, 100 units below it. Its depth of 0
            // keeps it under the label, which has depth 1.
            Texture2D tex2d = fcSingleton<fcResourceManager>.Instance.Load("e_result00.png", typeof(Texture2D)) as Texture2D;
            if (tex2d != null)
            {
                _goMessageBG = fcSingleton<fcUIManager>.Instance.CreateTexture(fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Background"), tex2d);
                _goMessageBG.transform.localPosition = new Vector3(0, -100, 0);
                _goMessageBG.transform.localScale = Vector3.one;
                _goMessageBG.GetComponent<UIWidget>().depth = 0;
            }
        }

        if (_scMessage == null)
        {
            // The label is parented to the background so that it moves with it.
            GameObject goUnlockMessage = new GameObject("UnlockMessage");
            fcSingleton<fcUIManager>.Instance.ChangeParent(goUnlockMessage, _goMessageBG);
            goUnlockMessage.transform.localPosition = new Vector3(0f, 0f, 0f);
            goUnlockMessage.transform.localScale = Vector3.one;

            _scMessage = goUnlockMessage.AddComponent<UILabel>();

            _scMessage.font = fcSingleton<fcResourceManager>.Instance.LoadPrefab("FontObjectUI30").GetComponent<UIFont>();
            _scMessage.fontSize = 28;
            // ResizeFreely lets the label's width and height follow its text. The coroutines read
            // that size to fit the background.
            _scMessage.overflowMethod = UILabel.Overflow.ResizeFreely;
            _scMessage.alignment = NGUIText.Alignment.Automatic;
            _scMessage.supportEncoding = true;
            _scMessage.symbolStyle = NGUIText.SymbolStyle.Normal;
            _scMessage.color = new Color(1f, 246f / 255f, 198f / 255f, 1f);
            _scMessage.text = string.Empty;
            _scMessage.depth = 1;
        }

        // Kept hidden until a coroutine turns it on.
        _goMessageBG.SetActive(false);
	}
	// --------------------------------------------------------------------
	/// mono let's go!!!
	private void Update()
	{
		if (_isEnablePlayAction) {
			_isEnablePlayAction = false;
			BeginAction();
		} else if (_isEnablePlayActionInvisible) {
			_isEnablePlayActionInvisible = false;
			BeginActionInvisible();
		}
	}

	public void BeginAction() {

		_isPlayingAction = true;

		// Raises the left-button UI through the popup call. EndAction makes the matching call that
		// passes _goParent.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goLeftButtonUI, true, true, null);

		UIButton 			comUiButton		= gameObject.GetComponent<UIButton>();
		if( comUiButton )		comUiButton.enabled		= false;

		UIButtonScale 		comUiButtonScale		= gameObject.GetComponent<UIButtonScale>();
		if( comUiButtonScale )		comUiButtonScale.enabled		= false;

		fcUIEventButtonClick	scEventClick	= gameObject.GetComponent<fcUIEventButtonClick>();
		if( scEventClick )		scEventClick.enabled	= false;

		// Turns off all NGUI input, not only this button's. EndAction turns it back on.
		UICamera.useInput	= false;

		StartCoroutine( PlayAnimation() );
	}

	/// <summary>
	/// Does the same setup as BeginAction but runs the invisible sequence, which ends by
	/// deactivating this object.
	/// </summary>
	public void BeginActionInvisible ()
	{
		_isPlayingAction = true;
		
		fcSingleton<fcUIManager>.Instance.ShowPopupUI (_goLeftButtonUI, true, true, null);
		
		UIButton	comUiButton = gameObject.GetComponent<UIButton> ();
		if (comUiButton)
			comUiButton.enabled = false;
        
		UIButtonScale	comUiButtonScale = gameObject.GetComponent<UIButtonScale> ();
		if (comUiButtonScale)
			comUiButtonScale.enabled = false;
        
		fcUIEventButtonClick	scEventClick = gameObject.GetComponent<fcUIEventButtonClick> ();
		if (scEventClick)
			scEventClick.enabled = false;
		
		UICamera.useInput = false;
		
		StartCoroutine (PlayAnimationInvisible ());
	}

	/// <summary>
	/// Reverses the Begin methods: re-enables the three components, hands the UI back to _goParent,
	/// clears the playing flag and restores input last.
	/// </summary>
	private void EndAction ()
	{
        UIButton comUiButton = gameObject.GetComponent<UIButton>();
        if (comUiButton)
            comUiButton.enabled = true;

        UIButtonScale comUiButtonScale = gameObject.GetComponent<UIButtonScale>();
        if (comUiButtonScale)
            comUiButtonScale.enabled = true;

        fcUIEventButtonClick scEventClick = gameObject.GetComponent<fcUIEventButtonClick>();
        if (scEventClick)
            scEventClick.enabled = true;

		fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goLeftButtonUI, true, false, _goParent);
		
		_isPlayingAction = false;
		
		UICamera.useInput	= true;
	}

	// --------------------------------------------------------------------
	IEnumerator	PlayAnimation()
	{	
		// from, to and value are all gray, so the button turns gray at once and stays gray during
		// the first second.
		_tc	= UITweener.Begin<TweenColor>(gameObject, _duration);
		
		_tc.value = _tc.from = _tc.to = Color.gray;	
		
        _goMessageBG.SetActive(true);

		// Alpha is held at 0 while the background is active. The 3-second duration has no visible
		// effect because from equals to.
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(_goMessageBG.gameObject, 3f);
        ta.value = ta.from = ta.to = 0f;
		
		UIButton	comUiButton		= gameObject.GetComponent<UIButton>();
		if( comUiButton )		comUiButton.enabled		= false;
		
		UIButtonScale		comUiButtonScale		= gameObject.GetComponent<UIButtonScale>();
		if( comUiButtonScale )		comUiButtonScale.enabled		= false;
		
		fcUIEventButtonClick	scEventClick	= gameObject.GetComponent<fcUIEventButtonClick>();
		if( scEventClick )		scEventClick.enabled	= false;

		yield return new WaitForSeconds(1f);

		// Moves the button to (400, 294, 0) local over 0.5 s.
		_tp		= UITweener.Begin<TweenPosition>(gameObject, 0.5f);
		
		_tp.from	= _originalPosition;
		_tp.to	= new Vector3( 400, 294, 0 );
		
		// Waits frame by frame until the tweened value equals its end value.
		while( _tp.value != _tp.to )
		{
			yield	return _waitForEndOfFrame;
		}
		
		// Restores the colour from gray to white over _duration (1 s).
		_tc	= UITweener.Begin<TweenColor>(gameObject, _duration);
		
		_tc.value = _tc.from = Color.gray;
		_tc.to = Color.white;
		
		while( _tc.value != _tc.to )
		{
			yield return _waitForEndOfFrame;
		}

        _scMessage.text = _strUnlockMessage;

        UIWidget uw = _goMessageBG.GetComponent<UIWidget>();
        // The background is 500 wider and 280 taller than the text. For example, a 300×40 label
        // gives an 800×320 box.
        uw.width = _scMessage.width + 500;
        uw.height = _scMessage.height + 280;
		// Fades in for 0.5 s, holds for 2 s, then fades out for 0.5 s. The whole sequence takes
		// about 6.1 s before EndAction runs.
		ta = UITweener.Begin<TweenAlpha>(_goMessageBG.gameObject, 0.5f);
        ta.value = ta.from = 0f; ta.to = 1f;

		while (ta.value != ta.to)
		{
			yield return _waitForEndOfFrame;
		}

        yield return new WaitForSeconds(2f);

		ta = UITweener.Begin<TweenAlpha>(_goMessageBG.gameObject, 0.5f);
        ta.value = ta.from = 1f; ta.to = 0f;
		
		while (ta.value != ta.to)
		{
			yield return _waitForEndOfFrame;
		}

		_tp		= UITweener.Begin<TweenPosition>(gameObject, 0.5f);
		
		// Starts from the current position, not the raised target, so the return begins wherever
		// the button actually is.
		_tp.from	= gameObject.transform.localPosition;
		_tp.to	= _originalPosition;
		
		while( _tp.value != _tp.to )
		{
			yield	return _waitForEndOfFrame;
		}

        yield return new WaitForSeconds(0.1f);
		EndAction();
	}

	IEnumerator  PlayAnimationInvisible()
	{
		// Hides the "Notify" and "Notify2" children for the rest of the sequence.
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Notify"), false);
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Notify2"), false);
		
		_goMessageBG.SetActive(true);
		// The background, the "Label" child and the body all start at alpha 0 and scale 1, so the
		// jump below is not seen.
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(_goMessageBG.gameObject, 1f);
		ta.value = ta.from = ta.to = 0f;

		TweenAlpha taLabel = UITweener.Begin<TweenAlpha>(fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Label"), 1f);
		taLabel.value = taLabel.from = taLabel.to = 0f;
		
		TweenAlpha taBody = UITweener.Begin<TweenAlpha>(gameObject, 1.0f);
		taBody.value = taBody.from = taBody.to = 0f;
		
		TweenScale tcBody = UITweener.Begin<TweenScale>(gameObject, 1f);
		tcBody.value = tcBody.from = tcBody.to = Vector3.one;

		yield return new WaitForSeconds (0.5f);

		// Jumps straight to the same raised position the visible sequence tweens to.
		gameObject.transform.localPosition = new Vector3(400, 294, 0);

		yield return _waitForEndOfFrame;
		
		taBody= UITweener.Begin<TweenAlpha>(gameObject, 1f);
		taBody.value = taBody.from = 0f;
		taBody.to = 1f;
		
		taLabel = UITweener.Begin<TweenAlpha>(fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Label"), 1f);
		taLabel.value = taLabel.from = 0f;
		taLabel.to = 1f;
		
		// Waits only on the body fade. The label fade has the same 1-s duration.
		while( taBody.value != taBody.to )
		{
			yield	return _waitForEndOfFrame;
		}
		
		_scMessage.text = _strUnlockMessage;
		
		UIWidget uw = _goMessageBG.GetComponent<UIWidget>();
		uw.width = _scMessage.width +500;
		uw.height = _scMessage.height + 280;

		ta = UITweener.Begin<TweenAlpha>(_goMessageBG.gameObject, 0.5f);
		ta.value = ta.from = 0f; ta.to = 1f;
		
		while (ta.value != ta.to)
		{
			yield return _waitForEndOfFrame;
		}

		yield return new WaitForSeconds(2f);

		ta = UITweener.Begin<TweenAlpha>(_goMessageBG.gameObject, 0.5f);
		ta.value = ta.from = 1f; ta.to = 0f;
		
		while (ta.value != ta.to)
		{
			yield return _waitForEndOfFrame;
		}
		
		TweenPosition tp;
		tp = UITweener.Begin<TweenPosition>(gameObject, 0.5f);
		tp.value = tp.from = gameObject.transform.localPosition;
		tp.to = _originalPosition;

		// Body fade and shrink to 0.7 run alongside the 0.5-s move back. The loop waits only for
		// the move, and the 0.2-s pause covers the rest of their 0.7 s.
		taBody= UITweener.Begin<TweenAlpha>(gameObject, 0.7f);
		taBody.value = taBody.from = 1f;
		taBody.to = 0f;
		
		tcBody = UITweener.Begin<TweenScale>(gameObject, 0.7f);
		tcBody.value = tcBody.from = Vector3.one;
		tcBody.to = new Vector3(0.7f, 0.7f, 0.7f);

		while (tp.value != tp.to) 
		{
			yield return _waitForEndOfFrame;
		}

		yield return new WaitForSeconds (0.2f);

		EndAction ();

		// Runs after EndAction, so input and components are restored before this object and its
		// Update stop.
		this.gameObject.SetActive (false);
	}
}
