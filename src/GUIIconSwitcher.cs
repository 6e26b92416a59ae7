using UnityEngine;

public class GUIIconSwitcher : MonoBehaviour {
	
	public Vector2[] IconsStartUV;
	FastGUITextureC GUI;
	
	public int IconID=0;
	int selected_id=0;
	
	// Use this for initialization
	void Start () {
	
		GUI=(FastGUITextureC)GetComponent(typeof(FastGUITextureC));
		
		// Starting at -1 forces the first valid IconID to be applied on the first Update.
		selected_id=-1;
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
		// Out-of-range IconID values leave the current icon unchanged.
		if (selected_id!=IconID && GUI && IconID>=0 && IconID<IconsStartUV.Length) {
		
			GUI.SetStartUV(IconsStartUV[IconID]);	
		
		
			selected_id=IconID;
		}
		
	}
}
