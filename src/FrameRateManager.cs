/*
 * Counts frames and, once more than half a second of real time has passed since the last report,
 * writes the average rate over that span to a TextMesh on the same object if there is one; for
 * example, 60 frames in 0.5 s shows "120 fps".
 */
using UnityEngine;

[AddComponentMenu("Util/FrameRateManager")]
public class FrameRateManager : MonoBehaviour {
	float lastInterval;
	
	float frames;
	
	float fps;
	
	double updateInterval=0.5;
	
	public bool Block=true;


	TextMesh labelText;
	private double oldTime;
	private double deltaTime;
	private double curTime;
	
	void Start(){
		
		deltaTime=0.02;
		labelText = GetComponent(typeof(TextMesh)) as TextMesh;
		
	}
	
	void Update(){

		
	
		
		frames++;
		float newTime=Time.realtimeSinceStartup; 
		if(newTime>lastInterval+updateInterval){
		fps=frames/(newTime-lastInterval);
			
				if(labelText) {
					labelText.text=string.Format("{0:00} fps",fps);
			
				}
				
		
		frames=0;
		lastInterval=newTime;
		}
	}
}
