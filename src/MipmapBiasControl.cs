/*
 * Applies one mipmap bias to the main texture of every listed material, run from the context menu.
 */
using UnityEngine;

public class MipmapBiasControl : MonoBehaviour {

	public float MipmapBias;
	public Material[] materials;
	void Start () {
	
	}
	
	[ContextMenu("UpdateMipMapsBias")]
	void UpdateMipMapsBias(){
		for(int i=0;i!=materials.Length;i++){
			materials[i].mainTexture.mipMapBias = MipmapBias;
		}
	}
}
