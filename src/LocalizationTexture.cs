/*
 * Swaps a renderer's main texture to the localized texture for _TextID whenever the manager
 * announces a language; it changes only on that event, not at start-up.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class LocalizationTexture : MonoBehaviour {
	public	string	_TextID;
	
	Material	m_COMaterial;

	void Awake() {
		m_COMaterial = renderer.material;
		LocalizationManager.EventNewLanguageLoaded += EvNewLanguageLoaded;
	}
	
	void OnDestroy() {
		LocalizationManager.EventNewLanguageLoaded -= EvNewLanguageLoaded;
	}
	
	void EvNewLanguageLoaded(LocalizationManager.ELanguageID eLanguageID) {
		UpdateText();
	}
	
	public virtual void UpdateText() {
		print("UpdateText " + _TextID);
		m_COMaterial.SetTexture("_MainTex", LocalizationManager.singleton.GetTextureText(_TextID));
	}

}
