using UnityEngine;

/// <summary>
/// Floating menu block: once it falls below y = -15 it reports its action to the menu and removes
/// itself.
/// </summary>
public class MenuButton : MonoBehaviour {

	// identyfikator guzika - decyduje o jego zachowaniu
	public enum eButtons : int{
		Practice,
		Normal,
		TimeAttack,
		HighScores,
		AdsPottery,
		AdsiQuarium,
		AdsSailboat,
		AdsJellyDefense,
		AdsRandom,
		AdsIDPage,
		NinjaMode,
		AdsSkyForce,
		AdsSkyForceReloaded,
        AdsSTB,
		AdsCK3
	}

	public eButtons Button;

	public bool block_balls = true;

	void Start() {
	}

	void Update() {
		// update machine
		if(transform.position.y < -15) GameStatusMENU.instance.onButton(Button);

		// timeout for destroy
		if(transform.position.y < -15) Destroy(this.gameObject);

		// block throwing if those rectangles will fly oround
		if(rigidbody.velocity.magnitude > 3f && block_balls){
			// Only sets the block flag; resetting it is left to other code.
			CommonStatus.instance.block = true;
		}

	}

	void OnCollisionEnter(Collision collision){

		if(collision.gameObject.tag == "edge")
			if(rigidbody.velocity.magnitude > 1f){ 
				audio.Play(); 
		}

		if(collision.gameObject.tag == "ball"){
			audio.Play();
			
			// take out of button, start the game
			if(Button == MenuButton.eButtons.AdsCK3){
				// Frees the CK3 block so the ball can push it out of its holder.
				rigidbody.constraints = RigidbodyConstraints.None;
			}
		}
	}
}
