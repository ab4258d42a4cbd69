/*
 * Loads the menu scene after dispatching TransitionStart and waiting 0.4 seconds so the transition
 * can play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour {

  public void Click()
	{
    StartCoroutine(AnimatedTransition());
	}

  IEnumerator AnimatedTransition()
  {
    EventDispatcher.Instance.Dispatch(EventID.TransitionStart);
    yield return new WaitForSeconds(0.4f);
    SceneManager.LoadScene("menu");
  }
}
