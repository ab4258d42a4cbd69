/*
 * Forwards hits from objects on the "Cube" layer to the group set as parent.
 */
using UnityEngine;

public class BrokenGlassTile : MonoBehaviour {

  public BrokenGlassGroup parent;
  private float firstTouch = 0.0f;

  void OnCollisionEnter(Collision collision)
  {
    if (collision.gameObject.layer != LayerMask.NameToLayer("Cube")) {
      return;
    }
    parent.Touch();
  }
}
