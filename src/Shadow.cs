using UnityEngine;

/// <summary>
/// Fake shadow: a copy of the shadow object laid each frame on the shadow plane's height, along
/// the scene's light direction (ShadowConfig).
/// </summary>
public class Shadow : MonoBehaviour
{
	public GameObject shadow;

	[HideInInspector]
	public GameObject shad;

	void Awake(){
		// tworzenie obiektu cienia
		shad = (GameObject)Instantiate(shadow);
	}

	void LateUpdate(){
		ShadowConfig config = ShadowConfig.instance;
		if(!config) return;

		// Moves the owner's position along the light until it meets the plane's height.
		Vector3 pos = transform.position;
		Vector3 dir = config.LightDir;
		float y = config.ShadowPlane.position.y;
		if(dir.y != 0) pos += dir * ((y - pos.y) / dir.y);
		pos.y = y;

		shad.transform.position = pos;
	}

	void OnDestroy(){
		// The shadow is not a child, so it goes with its owner here.
		if(shad) Destroy(shad);
	}
}
