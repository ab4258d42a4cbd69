/*
 * Pushes a cube that lands on this tile upward with a force of 300.
 */
using UnityEngine;

public class JumpTile : MonoBehaviour
{
  void OnCollisionEnter (Collision collision)
  {
    if (collision.gameObject.layer != LayerMask.NameToLayer("Cube")) {
      return;
    }
    collision.rigidbody.AddForce (new Vector3 (0, 300, 0));
  }
}
