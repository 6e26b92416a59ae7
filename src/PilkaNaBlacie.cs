using UnityEngine;

/// <summary>
/// The ball waiting on the launcher: it follows the finger sideways and comes back after a throw.
/// </summary>
[RequireComponent(typeof(Rigidbody), typeof(MeshRenderer))]
public class PilkaNaBlacie : MonoBehaviour
{
	// pozycja na blacie (lokalna, wiec zostaje na wyrzutni gdy ta jest rodzicem)
	Vector3 start_pos;

	void Awake(){
		start_pos = transform.localPosition;
	}

	/// <summary>
	/// Follows the finger's point in x only.
	/// </summary>
	public void Move(Vector3 point){
		Vector3 pos = transform.position;
		pos.x = point.x;
		transform.position = pos;
	}

	/// <summary>
	/// Hides the ball at once and puts it back on the launcher, visible and still, after delay
	/// (scaled) seconds. A later call restarts the wait.
	/// </summary>
	public void RespawnBall(float delay){
		renderer.enabled = false;
		CancelInvoke("Respawn");
		Invoke("Respawn", delay);
	}

	void Respawn(){
		transform.localPosition = start_pos;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		renderer.enabled = true;
	}
}
