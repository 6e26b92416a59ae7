/*
 * Holds the localized text, texture and font tables and the currently selected language. Awake
 * picks the language from the system setting, publishes this component as the static singleton and
 * indexes the serialized arrays into dictionaries. GetText and GetTextureText read those
 * dictionaries, while the editor and table methods scan or replace the serialized arrays directly.
 * LoadLanguage changes the selection and raises EventNewLanguageLoaded so listeners can refresh
 * their fonts, text or textures.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class LocalizationManager : MonoBehaviour {

	[Serializable]
	public class LanguageData {
		public ELanguageID	_LanguageID;
		public Font			_Font;
		public Texture[]	_TexturePage;
	}
	
	[Serializable]
	public class Row {
		/// <summary>
		/// Column 0 is the text ID and column n+1 holds the text for the language whose enum value
		/// is n, so NOTES is column 1 and ENGLISH column 2.
		/// </summary>
		public string[] _Columns;
	}
	[Serializable]
	public class TextureRow {
		public string _TextID = string.Empty;
		/// <summary>
		/// Indexed directly by the language's enum value, with no ID column, so ENGLISH reads
		/// element 1.
		/// </summary>
		public Texture[] _Columns;
	}
	
	/// <summary>
	/// The numeric values serve as column indices, so reordering or inserting members shifts every
	/// text and texture lookup.
	/// </summary>
	public enum ELanguageID {
		NOTES,
		ENGLISH,
		POLISH,
		ITALIAN,
		SPANISH,
		FRENCH,
		GERMAN,
		RUSSIAN,
		JAPANESE,
		CHINESE_SIMPLIFIED,
		KOREAN,
		PORTUGUESE,
		CHINESE_TRADITIONAL,
		ARABIC,
	}
	
	
	public LanguageData[] _LanguagesData;
	public Row[] _Text;
	public TextureRow[] _TextureText;

	private ELanguageID							m_eSelectedLanguage			= ELanguageID.ENGLISH;
	public ELanguageID							m_eEditorLanguage			= ELanguageID.ENGLISH;
	
	/// <summary>
	/// Built once in Awake and holding the same Row and TextureRow objects as the arrays, so
	/// in-place column edits show up in lookups but replacing the arrays does not.
	/// </summary>
	Dictionary<ELanguageID, LanguageData>		m_vData						= new Dictionary<ELanguageID, LanguageData>();
	Dictionary<string, Row>						m_vText						= new Dictionary<string, Row>();
	Dictionary<string, TextureRow>				m_vTextureText				= new Dictionary<string, TextureRow>();
	
	public  static LocalizationManager			singleton;
	
	//==============================================================================
	// Events
	// 
	public static event	Action< ELanguageID >	EventNewLanguageLoaded;
	//==============================================================================
	
	public ELanguageID SelectedLanguage {
		get { return m_eSelectedLanguage; }
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so two entries with the same language, or two rows
	/// with the same column-0 ID, stop Awake partway and leave later tables unindexed.
	/// </summary>
	void Awake() {
		m_eSelectedLanguage = GetSystemLanguage();

		PlayerPrefs.SetInt("SelectedLanguage", (int)m_eSelectedLanguage);

		singleton = this;

		for(int i=0; i<_LanguagesData.Length; i++) {
			m_vData.Add(_LanguagesData[i]._LanguageID, _LanguagesData[i]);
		}
		
		for(int i=0; i<_Text.Length; i++) {
			m_vText.Add(_Text[i]._Columns[0], _Text[i]);
		}

		for(int i=0; i<_TextureText.Length; i++) {
			m_vTextureText.Add(_TextureText[i]._TextID, _TextureText[i]);
		}
		
	}
	void Start () {
	}
	
	/// <summary>
	/// The early returns mean at most one language is loaded per frame.
	/// </summary>
	void Update () {
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			LoadLanguage(ELanguageID.ENGLISH);
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			LoadLanguage(ELanguageID.FRENCH);
			return;
		}

		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			LoadLanguage(ELanguageID.GERMAN);
			return;
		}

		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			LoadLanguage(ELanguageID.ITALIAN);
			return;
		}

		if(Input.GetKeyDown(KeyCode.Alpha5)) {
			LoadLanguage(ELanguageID.JAPANESE);
			return;
		}
			
		if(Input.GetKeyDown(KeyCode.Alpha6)) {
			LoadLanguage(ELanguageID.POLISH);
			return;
		}
		if(Input.GetKeyDown(KeyCode.Alpha7)) {
			LoadLanguage(ELanguageID.RUSSIAN);
			return;
		}
		if(Input.GetKeyDown(KeyCode.Alpha8)) {
			LoadLanguage(ELanguageID.SPANISH);
			return;
		}
		if(Input.GetKeyDown(KeyCode.Alpha9)) {
			LoadLanguage(ELanguageID.CHINESE_SIMPLIFIED);
			return;
		}
		if(Input.GetKeyDown(KeyCode.Minus)) {
			LoadLanguage(ELanguageID.KOREAN);
			return;
		}
		if(Input.GetKeyDown(KeyCode.Plus)) {
			LoadLanguage(ELanguageID.PORTUGUESE);
			return;
		}
	}
	
	/// <summary>
	/// Awake has already set the selection from the system language, so the first enable does
	/// nothing; a later re-enable replaces a language chosen through LoadLanguage with the system
	/// one when they differ.
	/// </summary>
	void OnEnable() {
		
		ELanguageID eNewLanguageID = GetSystemLanguage();
		if(eNewLanguageID != m_eSelectedLanguage) {
			LoadLanguage(eNewLanguageID);
		}
	}
	
	/// <summary>
	/// Throws for a language with no LanguageData entry; GetFontDataFromTable scans the serialized
	/// array instead and returns null when nothing matches.
	/// </summary>
	public LanguageData GetFontData(ELanguageID eLanguageID) {
		return m_vData[eLanguageID];
	}
	
	public LanguageData GetFontDataFromTable(ELanguageID eLanguageID) {
		for(int i=0; i<_LanguagesData.Length; i++) {
			if(_LanguagesData[i]._LanguageID == eLanguageID) {
				return _LanguagesData[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// An empty list leaves the table untouched. New rows replace the array but not the dictionary,
	/// so GetText keeps returning the old rows until Awake runs again.
	/// </summary>
	public void	SetLocalizationFromEditor(List<List<string>> vText) {
		if(vText.Count > 0) {
			_Text = new Row[vText.Count];
			for(int i=0; i<vText.Count; i++) {
				_Text[i] = new Row();
				_Text[i]._Columns = vText[i].ToArray();
			}
		}
	}
	public List<List<string>> GetLocalizationForEditor() {

		List<List<string>> vList = new List<List<string>>();
		for(int i=0; i<_Text.Length; i++) {
			vList.Add(new List<string>(_Text[i]._Columns));
		}
		
		return vList;
	}

	/// <summary>
	/// Returns the table's own TextureRow objects, so edits to them change the table directly.
	/// </summary>
	public List<TextureRow> GetLocalizationTextureForEditor() {
		
		List<TextureRow> vList = new List<TextureRow>();
		for(int i=0; i<_TextureText.Length; i++) {
			vList.Add(_TextureText[i]);
		}

		return vList;
	}
	/// <summary>
	/// The new rows share the incoming _Columns arrays rather than copying them.
	/// </summary>
	public void	SetLocalizationFromEditor(List<TextureRow> vText) {
		
		if(vText.Count > 0) {
			_TextureText = new TextureRow[vText.Count];
			for(int i=0; i<vText.Count; i++) {
				
				_TextureText[i] = new TextureRow();
				_TextureText[i]._Columns = vText[i]._Columns;
				_TextureText[i]._TextID = vText[i]._TextID;
			}
		}
	}

	
	//==============================================================================
	
	public string GetText(string strID) {
		// A missing ID or a row too short for the language column both land in the catch, which
		// logs and returns an empty string.
		try {
			return m_vText[strID]._Columns[(int)m_eSelectedLanguage + 1];
		}
		catch(System.Exception e) {
			Debug.LogError(e.Message + " -> No Localized String ID -> " + strID);
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the nIDColum entry of the first row whose nLanguageCoumn entry equals strText, or
	/// empty when none does.
	/// </summary>
	public string GetTextID(string strText, int nIDColum, int nLanguageCoumn) {
		for(int i=0; i<_Text.Length; i++) {
			if(_Text[i]._Columns[nLanguageCoumn] == strText) {
				return _Text[i]._Columns[nIDColum];
			}
		}
		return string.Empty;
	}

	public Texture GetTextureText(string strID) {
		return m_vTextureText[strID]._Columns[(int)m_eSelectedLanguage];
	}

	public string GetText(ELanguageID elanguageID, string strID) {
		try {
			return m_vText[strID]._Columns[(int)elanguageID + 1];
		}
		catch {
			Debug.LogError(string.Format("Nie znaleziono tekstu [{0}]->{1}", elanguageID, strID));
			return string.Empty;
		}
	}
	
	public string GetTextFromTable(ELanguageID elanguageID, string strID) {
		for(int i=0; i<_Text.Length; i++) {
			if(_Text[i]._Columns[0] == strID) {
				return _Text[i]._Columns[(int)elanguageID + 1];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Writes into the column array the dictionary shares, so GetText sees the change; an unknown
	/// ID is ignored.
	/// </summary>
	public void	SetTextToTable(ELanguageID elanguageID, string strID, string strValue) {
		for(int i=0; i<_Text.Length; i++) {
			if(_Text[i]._Columns[0] == strID) {
				
				_Text[i]._Columns[(int)elanguageID + 1] = strValue;
				break;
			}
		}
	}
		
	/// <summary>
	/// Starts at row 1, skipping row 0, and joins entries with no separator.
	/// </summary>
	public string GetWholeText(ELanguageID eLanguageID) {		
		string strWholeText = string.Empty;
		
		int nLanguageCoumn = (int)eLanguageID + 1;
		for(int i=1; i<_Text.Length; i++) {
			strWholeText += _Text[i]._Columns[nLanguageCoumn];	
		}
		return strWholeText;
	}
	
	/// <summary>
	/// Raises the event even when the language is unchanged; listeners decide whether to act.
	/// </summary>
	public void	LoadLanguage(ELanguageID eLanguageID) {
		
		m_eSelectedLanguage = eLanguageID;
		
		PlayerPrefs.SetInt("SelectedLanguage", (int)m_eSelectedLanguage);
		
		if(EventNewLanguageLoaded != null) {
			EventNewLanguageLoaded.Invoke(eLanguageID);
		}
	}
		
	/// <summary>
	/// Chinese maps to the simplified table; any language not listed, including Portuguese and
	/// Arabic, falls back to ENGLISH.
	/// </summary>
	private ELanguageID GetSystemLanguage() {
		
		ELanguageID eLanguageID = ELanguageID.ENGLISH;
		
		switch(Application.systemLanguage) {
			
		case SystemLanguage.English:					
			eLanguageID = ELanguageID.ENGLISH;	break;
		
		case SystemLanguage.French:						
			eLanguageID = ELanguageID.FRENCH;	break;
			
		case SystemLanguage.Polish:						
			eLanguageID = ELanguageID.POLISH;	break;
		
		case SystemLanguage.Italian:					
			eLanguageID = ELanguageID.ITALIAN;	break;
			
		case SystemLanguage.German:					
			eLanguageID = ELanguageID.GERMAN;	break;

		case SystemLanguage.Spanish:					
			eLanguageID = ELanguageID.SPANISH;	break;

		case SystemLanguage.Russian:					
			eLanguageID = ELanguageID.RUSSIAN;	break;
			
		case SystemLanguage.Chinese:					
			eLanguageID = ELanguageID.CHINESE_SIMPLIFIED;	break;

		case SystemLanguage.Japanese:					
			eLanguageID = ELanguageID.JAPANESE;	break;
			
		case SystemLanguage.Korean:					
			eLanguageID = ELanguageID.KOREAN;	break;
		
		default:
			eLanguageID = ELanguageID.ENGLISH;
			break;
		}		
		return eLanguageID;
	}

	[ContextMenu("InitBoundingBox")]
	public void InitBoundingBox() {
		UnityEngine.Object[] vObj = FindSceneObjectsOfType(typeof(LocalizationTextMesh));
		foreach(LocalizationTextMesh i in vObj) {
			i.InitBoundingBox();
		}
	}
}
