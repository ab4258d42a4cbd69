/*
 * Drops a group of glass tiles shortly after any child tile is hit by the cube. Child tiles report
 * hits to this group, which adds a rotation-locked Rigidbody after the delay and destroys the
 * object one second later.
 */
using System.Collections;
using UnityEngine;
using Vexe.Runtime.Types;

[ExecuteInEditMode]
public class BrokenGlassGroup : BaseBehaviour {
  
  public float delay = 0.2f;

  private float firstTouch = 0.0f;

  void OnEnable()
  {
    FindChildGlass();
  }
  
  [Show]
  public void FindChildGlass()
  {
    BrokenGlassTile[] children = gameObject.GetComponentsInChildren<BrokenGlassTile>();
    foreach (BrokenGlassTile child in children) {
      child.parent = this;
    }
  }

  public void Touch()
  {
    // A firstTouch of zero means the group is untouched, so later touches never start a second
    // fall.
    if (firstTouch == 0.0f) {
      firstTouch = Time.time;
      StartCoroutine(Fall());
    }
  }

  private IEnumerator Fall()
  {
    yield return new WaitForSeconds(delay);
    if (GetComponent<Rigidbody>() == null) {
      Rigidbody rb = gameObject.AddComponent<Rigidbody>();
      rb.freezeRotation = true;
      StartCoroutine(DestroyObject());
    }
  }

  private IEnumerator DestroyObject()
  {
    yield return new WaitForSeconds(1.0f);
    Destroy(gameObject);
  }
}
