/*
 * Shares a shadow plane and light direction via a static instance, and sets orthographic
 * transparency sorting.
 */
using UnityEngine;

public class ShadowConfig : MonoBehaviour
{
  public static ShadowConfig instance;
  public Transform ShadowPlane;
  public Vector3 LightDir;
  void Awake()
  {
    instance = this;
    Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
  }
}
