using UnityEngine;

/// <summary>
/// Splash title made in the start-up scene and kept across loads; the menu fades it out and
/// unloads its texture.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class TitleTexture : MonoBehaviour
{
	public static TitleTexture instance;

	public Texture2D splashTexture;

	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
		guiTexture.texture = splashTexture;
	}
}
