using UnityEngine;

/// <summary>
/// The thrown ball, in every mode. Removes itself once it has fallen below y = -15.
/// </summary>
public class Ball : MonoBehaviour
{
	// liczba trafionych puszek (liczone przez puszki)
	public int NumHitCans = 0;

	void Update(){
		if(transform.position.y < -15){
			// In practice mode a throw that hit nothing breaks the multiplier.
			if(GameStatusPractice.instance){
				GameStatusPractice.instance.DisposeBall();
			}
			Destroy(gameObject);
		}
	}
}
