/*
 * Turns a drag that begins in the bottom fifth of the screen into a launched ball. While held, the
 * pointer is raycast against this object's collider to slide the cannon and the resting ball
 * sideways and to move the aim line. Releasing above that strip fires a copy of Bullet whose speed
 * comes from how soon the release follows the last contact with the collider, and whose direction
 * comes from the cannon offset, the drag and the release height. Input is ignored while
 * CommonStatus.instance.block is set, which GameStatusPractice.TimeUp does.
 */
using UnityEngine;

public class SwipeControlPractice : MonoBehaviour
{
  public static SwipeControlPractice instance;
  bool button_down = false;

  Vector3 prev_pos;
  Vector3 finger_start, finger_end;

  Vector3 Kierunek1 = new Vector3();
  Vector3 dir = Vector3.zero;
  float Sila;

  GameObject pocisk;
  public PilkaNaBlacie KulkaNaBlacie;
  public GameObject Bullet;

  float respawn_timer;
  public float PredkoscMinimalna = 16.0f;
  public float MnoznikPredkosci = 34.0f;

  public float MnoznikPrawoLewoStrzalu = 0.2f;
  float timer;

  public AnimationCurve Converter;
  Vector3 armata_orginal;

  public Strzalka linia;

  void Awake()
  {
    instance = this;
  }

  void Start()
  {
    armata_orginal = gameObject.transform.position;

    KulkaNaBlacie.RespawnBall(1.5f);
  }

  void Update()
  {
    if (CommonStatus.instance.block)
    {
      return;
    }

    if (Input.GetMouseButtonDown(0))
    {
      Vector3 view_down = Input.mousePosition;
      view_down.x /= Screen.width;
      view_down.y /= Screen.height;
      // Only presses in the bottom 20 percent of the screen height start a shot.
      if (view_down.y < 0.2f)
      {
        button_down = true;
        timer = Time.time;
      }
    }
    if (Input.GetMouseButton(0) && button_down)
    {
      Vector3 view = Input.mousePosition;
      view.x /= Screen.width;
      view.y /= Screen.height;
      {
        RaycastHit hit = new RaycastHit();
        // While the finger stays on the collider, timer and finger_start keep refreshing, so
        // timing runs from the moment it leaves.
        if (collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10.0f))
        {
          KulkaNaBlacie.Move(hit.point);
          Vector3 pos = armata_orginal;
          pos.x = hit.point.x;
          transform.position = pos;
          linia.UpdateStartPos();
          finger_start = view;
          view.y = -0.4f;
          timer = Time.time;
        }
        linia.UpdateEndPos();
        finger_end = view;
      }
    }
    if (Input.GetMouseButtonUp(0) && (button_down == true))
    {
      button_down = false;
      Vector3 view = Input.mousePosition;
      view.y /= Screen.height;
      // Releasing inside the bottom strip cancels the shot.
      if (view.y > 0.2f)
      {
        Sila = 0;
        Kierunek1 = finger_start - finger_end;
        Sila = Vector3.Distance(finger_start, finger_end);
        float strzal_gora = view.y - 0.2f;
        Sila = Time.time - timer;
        // Maps 0.2 to 1.2 seconds onto 1 to 0, e.g. 0.45 s gives 0.75, so a quicker flick is
        // stronger.
        Sila = 1.0f - ((Mathf.Clamp(Sila, 0.2f, 1.2f) - 0.2f) / 1.0f);
        // Sideways aim: 0.09 per unit of cannon offset plus the horizontal drag scaled by
        // MnoznikPrawoLewoStrzalu.
        float strzal_lewoprawo = (transform.position.x - armata_orginal.x) * 0.09f;
        dir.x = strzal_lewoprawo - Kierunek1.x * MnoznikPrawoLewoStrzalu;
        dir.y = 0;
        dir.z = 1.0f;
        dir.Normalize();
        // Example: Sila 0.75 with the defaults gives 0.75 × 34 + 16 = 41.5.
        float predkosc = Sila * MnoznikPredkosci + PredkoscMinimalna;
        predkosc = Mathf.Clamp(predkosc, PredkoscMinimalna, 200.0f);

        float kat_y = 0;
        strzal_gora -= 0.1f;
        kat_y = Converter.Evaluate(predkosc);
        // Release height above 0.3 of the screen adds up to 13.5 degrees, e.g. releasing at 0.7
        // adds 6.75.
        kat_y += Mathf.Clamp(strzal_gora, 0.0f, 0.8f) / 0.8f * 13.5f;
        // A negative angle about the x axis tilts the forward direction upward.
        dir = Quaternion.AngleAxis(-kat_y, Vector3.right) * dir;
        dir = dir * predkosc;

        pocisk = (GameObject)Instantiate(Bullet);
        pocisk.SetActiveRecursively(true);
        pocisk.rigidbody.velocity = dir;
        pocisk.transform.position = transform.position;

        // The next ball appears with no delay, unlike the 1.5 used in Start.
        KulkaNaBlacie.RespawnBall(0.0f);
        linia.Release();
      }
    }

  }
}
