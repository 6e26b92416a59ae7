/*
 * Target that scores a ball hit by its distance from the centre in the x-y plane: within 0.7 ×
 * skala it shatters into its child rigidbodies, below 1.4 it is knocked away whole, below 2.2 it
 * counts as the outer ring, and beyond that only an effect plays. Awake reads
 * GameStatusPractice.instance.Bonus to shrink or slide the target, and Start throws it when Bonus
 * is 8. Update removes targets that fall or slide away, reporting zone 102 for those never hit.
 */
using UnityEngine;
using System.Collections;

public class TarczaRozpad : MonoBehaviour
{
  bool hit = false;
  Rigidbody[] elements;

  Shadow[] shadows;
  public GameObject Emitter1;
  public GameObject Emitter2;
  public GameObject Emitter3;
  public GameObject Emitter4;
  public GameObject Elements;
  Vector3 velocity = Vector3.zero;
  float skala = 1;
  float kill_me_y = -15;
  bool was_hit;
  bool ninja_target;
  bool tasma_target;
  void Awake()
  {
    // skala also scales the ring thresholds, e.g. the bullseye radius becomes 0.56.
    if (GameStatusPractice.instance.Bonus > 1)
    {
      transform.localScale = transform.localScale * 0.8f;
      skala = 0.8f;
    }

    if (GameStatusPractice.instance.Bonus == 4)
    {
      // Per-frame displacement applied in Update, not scaled by frame time.
      velocity = Vector3.right*0.02f;
      tasma_target = true;
    }
    if (GameStatusPractice.instance.Bonus == 6)
    {
      velocity = -Vector3.right *0.04f;
      tasma_target = true;
    }
  }

  // Use this for initialization
  IEnumerator Start()
  {
    yield return new WaitForEndOfFrame();

    // Includes the root's own rigidbody; every piece stays kinematic until a bullseye.
    elements = gameObject.GetComponentsInChildren<Rigidbody>();
    for (int i = 0; i != elements.Length; i++)
    {
      elements[i].isKinematic = true;
    }
    rigidbody.isKinematic = true;

    // Child shadows stay hidden until the target shatters.
    shadows = gameObject.GetComponentsInChildren<Shadow>();
    for (int i = 0; i != shadows.Length; i++)
    {
      if (shadows[i].gameObject != gameObject)
      {
        shadows[i].shad.renderer.enabled = false;
      }
    }

    // Random tilt of up to 10 degrees either way.
    transform.Rotate(Vector3.forward, (UnityEngine.Random.value - 0.5f) * 20.0f);

    if (GameStatusPractice.instance.Bonus == 8)
    {
      rigidbody.isKinematic = false;
      ninja_target = true;
      if (UnityEngine.Random.value > 0.5f)
      {
        transform.position = new Vector3(-3, -8, 0);
        rigidbody.velocity = new Vector3(UnityEngine.Random.Range(1.5f, 2), UnityEngine.Random.Range(12.5f, 12.5f), 0);
      }
      else
      {
        // Thrown from the right, mirroring the left start (as GameStatusPractice.SpawnBonus does).
        transform.position = new Vector3(3, -8, 0);
        rigidbody.velocity = new Vector3(-UnityEngine.Random.Range(1.5f, 2), UnityEngine.Random.Range(12.5f, 12.5f), 0);
      }
    }
  }

  // Update is called once per frame
  void Update()
  {
    // The kill height drops to -30 after a shatter so the pieces can fall further.
    if (transform.position.y < kill_me_y)
    {
      if ((ninja_target == true) && (was_hit == false))
      {
        GameStatusPractice.instance.TargetHit(102);
      }
      Destroy(gameObject);
    }
    // A sliding target that leaves x ±10 unhit counts as a miss.
    if ((was_hit == false) && (tasma_target == true))
    {
      if ((transform.position.x < -10) || (transform.position.x > 10))
      {
        GameStatusPractice.instance.TargetHit(102);
        Destroy(gameObject);
      }
    }
    
    
    
    if (Time.timeScale > 0)
    {
      transform.position += velocity;
    }
  }
  /// <summary>
  /// Gives each child MeshCollider its MeshFilter's mesh so the pieces collide once they become
  /// dynamic.
  /// </summary>
  public void PrepareColliders()
  {
    MeshCollider[] coliders = gameObject.GetComponentsInChildren<MeshCollider>();
    for (int i = 0; i != coliders.Length; i++)
    {
      MeshFilter mf = coliders[i].gameObject.GetComponent<MeshFilter>();
      coliders[i].sharedMesh = mf.sharedMesh;
    }
  }

  void OnCollisionEnter(Collision collision)
  {
    // Only the first scoring ball contact counts; hit stays false for the outermost case.
    if ((hit == false) && (collision.gameObject.tag == "ball"))
    {
      Vector3 a = transform.position;
      Vector3 b = collision.contacts[0].point;
      a.z = 0;
      b.z = 0;
      float dist = Vector3.Distance(a, b);
      if (dist < 0.7f * skala)
      {
        hit = true;
        velocity = Vector3.zero;
        was_hit = true;
        kill_me_y = -30.0f;
        // The root collider turns into a trigger so the freed pieces can fly apart.
        collider.isTrigger = true;
        GameStatusPractice.instance.TargetHit(1);
        PrepareColliders();
        hit = true;
        for (int i = 0; i != elements.Length; i++)
        {
          elements[i].isKinematic = false;
          // Explosion of force 500 and radius 6 centred on the target.
          elements[i].rigidbody.AddExplosionForce(500.0f, transform.position, 6.0f, 0.0f);
        }

        for (int i = 0; i != shadows.Length; i++)
        {
          if (shadows[i].gameObject != gameObject)
          {
            shadows[i].shad.renderer.enabled = true;
          }
          else
          {
            shadows[i].shad.renderer.enabled = false;
          }
        }
        GameObject g = (GameObject)Instantiate(Emitter1);
        g.transform.position = collision.contacts[0].point - Vector3.forward * 4;
      }
      else
        if ((dist >= 0.7f * skala) && (dist < 1.4f * skala))
        {
          hit = true;
          velocity = Vector3.zero;
          was_hit = true;
          GameStatusPractice.instance.TargetHit(2);
          hit = true;
          rigidbody.isKinematic = false;
          // The whole target takes the ball's velocity and a random spin.
          rigidbody.velocity = collision.rigidbody.velocity;
          rigidbody.angularVelocity = UnityEngine.Random.onUnitSphere;
          collider.isTrigger = false;
          GameObject g = (GameObject)Instantiate(Emitter2);
          g.transform.position = collision.contacts[0].point - Vector3.forward * 4;
        }
        else
          if ((dist >= 1.4f * skala) && (dist < 2.2f * skala))
          {
            GameStatusPractice.instance.TargetHit(3);
            was_hit = true;
            hit = true;
            rigidbody.isKinematic = false;
            rigidbody.velocity = collision.rigidbody.velocity;
            rigidbody.angularVelocity = UnityEngine.Random.onUnitSphere;
            collider.isTrigger = false;
            GameObject g = (GameObject)Instantiate(Emitter3);
            g.transform.position = collision.contacts[0].point - Vector3.forward * 4;
          }
          else
            if (dist >= 2.2f * skala)
            {
              GameObject g = (GameObject)Instantiate(Emitter4);
              g.transform.position = collision.contacts[0].point - Vector3.forward * 4;
            }
    }
  }
}
