/*
 * Keeps a spawned shadow at height 5.02 below this object, shifting it right by up to 10 units as
 * the object rises 30 above.
 */
using UnityEngine;

public class TitleShadow : MonoBehaviour
{
	public GameObject shadow;

	GameObject shad;
	
	//------
	
	void Awake(){
		// tworzenie obiektu zalezego od cienia
		shad = (GameObject)Instantiate(shadow);
		shad.transform.parent = transform.parent.transform;
	}
	
	void Update(){
		Vector3 vec = transform.position;
		float even = Mathf.Clamp(vec.y-5.02f, 0f, 30f)/30f;
		
		vec.y = 5.02f;
		vec.x += even * 10f;
		
		shad.transform.position = vec;
	}
}
