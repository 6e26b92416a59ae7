/*
 * Instantiates each prefab once at dist units forward, muting the first AudioSource found on it or
 * its children, then destroys them all on the third Update.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour {

	public GameObject[] Itemy;
	public float dist=35.0f;
	
	private ArrayList objs = new ArrayList();
	
	private int counter;
	// Use this for initialization
	void Start () {
		counter=0;
		int i=0;
		for(i=0;i!=Itemy.Length;i++){
			GameObject o = (GameObject)Instantiate(Itemy[i],Vector3.forward*dist,Quaternion.identity);
			if(o!=null){
				objs.Add(o);
				AudioSource a = (AudioSource)o.GetComponentInChildren(typeof(AudioSource));
				if(a!=null){
					a.volume = 0.0f;
				}
			}
		}
		
	}
	
	void Update(){
		// Updates one and two raise counter to 2; from the third on, the list is destroyed and
		// emptied each frame.
		if(counter==2){
			foreach(GameObject g in objs){
				Destroy(g);
			}
			objs.RemoveRange(0,objs.Count);
		}else{
			counter++;
		}
	}
	
}
