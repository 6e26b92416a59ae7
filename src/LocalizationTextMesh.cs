/*
 * Localizes a TextMesh: when the manager announces a language, it swaps font and font texture for
 * languages with their own, pulls the text for _TextID, applies case and optional colour, and
 * shrinks the character size to fit a box. Awake caches the default font and texture and
 * subscribes to the event, Start pushes the manager's current language once, and OnDestroy
 * unsubscribes. Resizing is deferred to OnEnable when the object is inactive.
 * LocalizationTextMeshFont keeps only the font swap.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh), typeof(MeshRenderer))]
public class LocalizationTextMesh : MonoBehaviour {
	
	public	float				_MaxCharacterSize		= 1.0f;

	public	TextMesh			_TextMesh				= null;
	public	string				_TextID;

	public	bool				_OverrideColor			= false;
	public	Color				_TextColor;
		
	public	LocalizationTextCase _TextCase				= LocalizationTextCase.None;
	
	public	Vector3				_MaxSize				= new Vector3(2.0f, 2.0f, 0.0f);

	/// <summary>
	/// Set when text changes while the object is inactive, so OnEnable applies the resize later.
	/// </summary>
	protected bool				m_bUpdateScale			= false;

	protected int				_ChineseTraditionalPage	= 0;
	protected int				_ChineseSimpliefiedPage	= 0;
	protected int				_JapanesePage			= 0;
	protected int				_KoreanPage				= 0;
	
	protected int				_RussiamPage			= 0;
	protected int				_ArabicPage				= 0;
	
	protected Renderer					m_CORenderer			= null;
	protected Font						m_COFontDefault			= null;
	protected Texture					m_COFontTextureDefault	= null;
	
	/// <summary>
	/// Starts at enum value 0, NOTES, so the first notification for any other language passes the
	/// change check in EvNewLanguageLoaded.
	/// </summary>
	protected LocalizationManager.ELanguageID	m_eCurrLanguage;
	
	/// <summary>
	/// The setter resizes but skips the case change and colour override that UpdateText applies.
	/// </summary>
	public virtual	string Text {
		get {
			return _TextMesh.text;
		}
		set {
			_TextMesh.text = value;
			UpdateCharacterSize();
		}
	}

	void Awake() {
		m_CORenderer			= _TextMesh.renderer;
		m_COFontDefault			= _TextMesh.font;
		// Cached before any swap so the default branch of UpdateFontAndMaterial can restore the
		// original font and texture.
		m_COFontTextureDefault	= m_CORenderer.material.GetTexture("_MainTex");
		
		LocalizationManager.EventNewLanguageLoaded += EvNewLanguageLoaded;
	}
	void Start() {
		// Needs LocalizationManager.singleton, which the manager sets in its Awake.
		EvNewLanguageLoaded(LocalizationManager.singleton.SelectedLanguage);
	}
	void OnDestroy() {
		LocalizationManager.EventNewLanguageLoaded -= EvNewLanguageLoaded;
	}
	
	void OnEnable() {
		if(m_bUpdateScale) {
			m_bUpdateScale = false;
			UpdateCharacterSize();
		}
	}
	
	//==================================================
	// Event handlers
	// 
	protected void EvNewLanguageLoaded(LocalizationManager.ELanguageID eLanguageID) {
		
		if(m_eCurrLanguage != eLanguageID) {
			m_eCurrLanguage = eLanguageID;
			
			UpdateFontAndMaterial(eLanguageID);
			UpdateText();
		}
	}

	//==================================================

	public virtual void UpdateFontAndMaterial(LocalizationManager.ELanguageID eLanguageID) {
		
		LocalizationManager.LanguageData fontData = null;
		
		// Listed languages take font and page from the manager's LanguageData, throwing if it has
		// none; Polish always uses page 0 and every other language restores the defaults cached in
		// Awake.
		switch(eLanguageID) {
				
			case LocalizationManager.ELanguageID.CHINESE_SIMPLIFIED					:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[_ChineseSimpliefiedPage]);
				_TextMesh.font = fontData._Font;
				break;
				
			case LocalizationManager.ELanguageID.CHINESE_TRADITIONAL				:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[_ChineseTraditionalPage]);
				_TextMesh.font = fontData._Font;
				break;
				
			case LocalizationManager.ELanguageID.JAPANESE							:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[_JapanesePage]);
				_TextMesh.font = fontData._Font;
				break;
				
			case LocalizationManager.ELanguageID.KOREAN								:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[_KoreanPage]);
				_TextMesh.font = fontData._Font;
				break;
				
			case LocalizationManager.ELanguageID.RUSSIAN							:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[_RussiamPage]);
				_TextMesh.font = fontData._Font;
				break;

			case LocalizationManager.ELanguageID.POLISH							:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[0]);
				_TextMesh.font = fontData._Font;
				break;

			case LocalizationManager.ELanguageID.ARABIC								:	
				fontData = LocalizationManager.singleton.GetFontData(eLanguageID);
				m_CORenderer.material.SetTexture("_MainTex", fontData._TexturePage[_ArabicPage]);
				_TextMesh.font = fontData._Font;
				break;
					
			default:
			{
				m_CORenderer.material.SetTexture("_MainTex", m_COFontTextureDefault);
				_TextMesh.font = m_COFontDefault;
				break;
			}
		}
	}
	
	protected virtual void UpdateText() {
		
		string	strText		= _TextMesh.text;
		
		// An empty _TextID keeps the mesh's current text and only reapplies case, size and colour.
		if(_TextID.Length > 0) {
			strText = LocalizationManager.singleton.GetText(_TextID);
		}
		
		if(_TextCase == LocalizationTextCase.Upper) {
			strText = strText.ToUpper();
		} else if(_TextCase == LocalizationTextCase.Lower) {
			strText = strText.ToLower();
		}		
		
		_TextMesh.text = strText;
		// Resizing measures the plain text, before the colour tag is added; empty text clears any
		// pending resize.
		if(_TextMesh.text.Length > 0) {
			if(gameObject.activeSelf) {
				UpdateCharacterSize();
			} else {
				m_bUpdateScale = true;
			}
		} else {
			m_bUpdateScale = false;
		}
		
		if(_OverrideColor) {
			// Each channel becomes two truncated hex digits: a colour of (1, 0.5, 0) gives 255,
			// 127, 0 and the tag #FF7F00.
			_TextMesh.text = string.Format("<COLOR=#{1:X2}{2:X2}{3:X2}>{0}</COLOR>", 
				strText, (int)(_TextColor.r * 255), (int)(_TextColor.g * 255), (int)(_TextColor.b * 255));
			_TextMesh.richText = true;
		}
	}
	
	/// <summary>
	/// Returns 0 for any language without its own page field.
	/// </summary>
	public int GetPage(LocalizationManager.ELanguageID eLanguageID) {
		
		switch(eLanguageID) {
		
		case LocalizationManager.ELanguageID.CHINESE_SIMPLIFIED:		
			return _ChineseSimpliefiedPage;
			
		case LocalizationManager.ELanguageID.CHINESE_TRADITIONAL:		
			return _ChineseTraditionalPage;
		
		case LocalizationManager.ELanguageID.JAPANESE:
			return _JapanesePage;
				
		case LocalizationManager.ELanguageID.KOREAN:
			return _KoreanPage;
				
		case LocalizationManager.ELanguageID.RUSSIAN:
			return _RussiamPage;
			
		case LocalizationManager.ELanguageID.ARABIC:
			return _ArabicPage;
				
		default:
			return 0;
		}
	}
	
	
	/// <summary>
	/// Scales by the smaller of the width and height ratios so both fit: a 2 by 2 box around 4 by 1
	/// bounds gives 0.5 and 2, halving the character size. The result is capped at
	/// _MaxCharacterSize; zero-size bounds skip scaling but still clear the pending flag.
	/// </summary>
	public void UpdateCharacterSize() {
		
		Vector3 vSize	= m_CORenderer.bounds.size;
		
        if (vSize.x > 0.0f && vSize.y > 0.0f) {
			float ratio = _MaxSize.x / vSize.x;
            if (ratio > _MaxSize.y / vSize.y) ratio = (_MaxSize.y / vSize.y);
			
			_TextMesh.characterSize *= ratio;
			if(_TextMesh.characterSize > _MaxCharacterSize) {
				_TextMesh.characterSize = _MaxCharacterSize;
			}
        }
        
		m_bUpdateScale = false;
	}

    void OnDrawGizmos() {
        if (_TextMesh) {

			Vector3	vPos1 = _TextMesh.transform.position;
			// Shifts from the anchor point to the centre of the rendered bounds, so the blue
			// actual bounds and the red allowed box are both drawn around the text's centre.
			switch(_TextMesh.anchor) {
				case TextAnchor.LowerLeft:		{	vPos1.x += _TextMesh.renderer.bounds.size.x / 2; vPos1.y += _TextMesh.renderer.bounds.size.y / 2;	break;	}

				case TextAnchor.LowerCenter:	{	vPos1.y += _TextMesh.renderer.bounds.size.y / 2;	break;	}
				case TextAnchor.LowerRight:		{	vPos1.x -= _TextMesh.renderer.bounds.size.x / 2; vPos1.y += _TextMesh.renderer.bounds.size.y / 2;	break;	}

				case TextAnchor.MiddleLeft:		{	vPos1.x += _TextMesh.renderer.bounds.size.x / 2;	break;	}
				case TextAnchor.MiddleCenter:	{	break;	}
				case TextAnchor.MiddleRight:	{	vPos1.x -= _TextMesh.renderer.bounds.size.x / 2;	break;	}

				case TextAnchor.UpperLeft:		{	vPos1.x += _TextMesh.renderer.bounds.size.x / 2; vPos1.y -= _TextMesh.renderer.bounds.size.y / 2;	break;	}
				case TextAnchor.UpperCenter:	{	vPos1.y -= _TextMesh.renderer.bounds.size.y / 2;	break;	}
				case TextAnchor.UpperRight:		{	vPos1.x -= _TextMesh.renderer.bounds.size.x / 2; vPos1.y -= _TextMesh.renderer.bounds.size.y / 2;	break;	}
			}

			Gizmos.color = Color.blue;
			Gizmos.DrawWireCube(vPos1, _TextMesh.renderer.bounds.size);

			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(vPos1, _MaxSize);
        }
    }

	[ContextMenu("Init")]
	public void Init() {
		_TextMesh = GetComponent<TextMesh>();

	}

	[ContextMenu("InitBoundingBox")]
	public void InitBoundingBox() {
		// Takes the current bounds and size as the limits, so run it once the text is laid out at
		// its intended size.
		_MaxSize = renderer.bounds.size;
		_MaxCharacterSize = _TextMesh.characterSize;
	}
}




public class LocalizationTextMeshFont : LocalizationTextMesh {
	
	/// <summary>
	/// Empty, so language changes swap only the font and texture and leave the mesh text as set
	/// elsewhere.
	/// </summary>
	protected override void UpdateText() {

	}
}
