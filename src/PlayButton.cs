/*
 * On a click, plays this button's "Click" animation, then the Transition animator's "Start",
 * waiting 0.4 seconds after each, and then loads the level1 scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour {

  public Animator Transition;
  private Animator animation;

  void Start() {
    animation = GetComponent<Animator>();
  }

  void OnMouseDown() {
    StartCoroutine(Animation());
  }

  IEnumerator Animation() {
    animation.Play("Click");
    yield return new WaitForSeconds(0.4f);
    Transition.Play("Start");
    yield return new WaitForSeconds(0.4f);
    SceneManager.LoadScene("level1");
  }
}
