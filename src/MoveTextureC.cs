/*
 * Scrolls the main texture by a fixed offset each frame, unscaled by time, wrapping each axis back
 * by one once it passes ±1.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Tower/MoveTextureC")]

public class MoveTextureC : MonoBehaviour {
public Vector2 PredkoscWarstwy1;
Vector2 offset1;

	// Update is called once per frame
	void Update () {
		renderer.material.SetTextureOffset ("_MainTex", offset1);
		offset1+=PredkoscWarstwy1;
		if(offset1.x>1.0f){offset1.x-=1;}
		if(offset1.x<-1.0f){offset1.x+=1;}
		if(offset1.y>1.0f){offset1.y-=1;}
		if(offset1.y<-1.0f){offset1.y+=1;}
		 
	}
}
