/*
 * A simpler target that scores a bullseye on its first ball contact, then becomes dynamic,
 * rebounds opposite the ball's velocity and spins randomly. Update removes it below y -15 and caps
 * its speed at 10.
 */
using UnityEngine;

public class Tarcza : MonoBehaviour
{
  // Use this for initialization
  bool hit = false;
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    if (transform.position.y < -15)
    {
      Destroy(gameObject);
    }
    if (rigidbody.velocity.magnitude > 10.0f)
    {
      rigidbody.velocity = rigidbody.velocity.normalized * 10.0f;
    }
  }

  void OnCollisionEnter(Collision collision)
  {
    if ((hit == false) && (collision.gameObject.tag == "ball"))
    {
      hit = true;
      rigidbody.isKinematic = false;
      rigidbody.velocity = -collision.rigidbody.velocity;
      rigidbody.angularVelocity = UnityEngine.Random.onUnitSphere;
      GameStatusPractice.instance.TargetHit(1);
    }
  }
}
