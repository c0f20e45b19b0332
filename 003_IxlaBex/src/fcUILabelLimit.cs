/*
 * Shows text in ShowLabel cut to fit its width with "..." appended. Candidate prefixes are
 * measured in BackLabel, which is made transparent. Setting p_text lays out the text at once, and
 * Start applies the initial value.
 */
using UnityEngine;

public class fcUILabelLimit : MonoBehaviour 
{
	#region 변수
	private	UILabel	_scBacklbl;
	private	UILabel	_scShowlbl;

	private	string	m_text				=	string.Empty;
	#endregion

	public	string	p_text
	{
		get 
		{ 
			return	m_text; 
		}
		set
		{
			_SetText( value );
		}
	}
	#region 유니티스크립트
	void Awake()
	{		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "BackLabel", ref _scBacklbl, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "ShowLabel",  ref _scShowlbl, false);
		
		//일단 보여지지 않도록 해주자.
		_scBacklbl.color = new Color(1,1,1,0.0f);
	}
	
	void Start () 
	{
		_SetText( m_text );
	}	
	#endregion
	
	private void _SetText(string text)
	{
		m_text = text;
		
		if ( null == m_text || 0 == m_text.Length )
		{
			_scShowlbl.text = null;
			return;
		}

		int iLabelWidth = _scShowlbl.width;
		// Width divided by font size is where measuring starts. Example: width 200 and size 20
		// start at 10 characters, and text of 10 characters or fewer is shown whole without
		// measuring.
		int iMinLength = _scShowlbl.width / _scShowlbl.fontSize;

		bool bSetText = false;

		if (iMinLength < m_text.Length)
		{
			for (int i = iMinLength; i < m_text.Length; ++i)
			{
				_scBacklbl.text = m_text.Substring(0, i);

				float fTextWidth = _scBacklbl.printedSize.x;

				// At the first prefix wider than the label, three more characters are dropped to
				// make room for the dots; if an unclosed [ tag is open, the cut is measured from
				// that [ so no partial tag is shown.
				if (fTextWidth > iLabelWidth)
				{
					int iLastIndex = 0;
					bool bbToken = false;

					for (int j = 0; j < _scBacklbl.text.Length; ++j)
					{
						if (_scBacklbl.text[j] == '[')
						{
							iLastIndex = j;
							bbToken = true;
						}

						else if (_scBacklbl.text[j] == ']')
						{
							bbToken = false;
						}
					}
					if (false == bbToken)
					{
						iLastIndex = _scBacklbl.text.Length;
					}

					// Example: a 12-character prefix with no open tag becomes its first 9
					// characters plus "...".
					_scShowlbl.text = _scBacklbl.text.Substring(0, Mathf.Max(0, iLastIndex - 3));
					_scShowlbl.text += "...";
					bSetText = true;
					break;
				}
			}
		}

		if (false == bSetText)
		{
			_scShowlbl.text = m_text;
		}
	}
	
	//외부에서 칼라를 셋팅할수 있도록
	public	void	SetColor(Color col)
	{
		_scShowlbl.color = col;
		
	}
}
