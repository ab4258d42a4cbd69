/*
 * Switches every Behaviour on each target object on when any collider enters this trigger, and off
 * when any collider leaves. Colliders on any layer count, not only the cube.
 */
using UnityEngine;

public class EnableWhenNeeded : MonoBehaviour {

  public GameObject[] targets;

  void OnTriggerEnter(Collider other)
  {
    EnableComponents();
  }

  void OnTriggerExit(Collider other)
  {
    DisableComponents();
  }

  void EnableComponents()
  {
    foreach (GameObject target in targets) {
      Behaviour[] components = target.GetComponents<Behaviour> ();

      foreach (Behaviour component in components) {
        component.enabled = true;
      }
    }
  }

  void DisableComponents()
  {
    foreach (GameObject target in targets) {
      Behaviour[] components = target.GetComponents<Behaviour> ();

      foreach (Behaviour component in components) {
        component.enabled = false;
      }
    }
  }
}
