/*
 * Runs a level by reacting to the start, win and lose events from the dispatcher and by reloading
 * the scene for a replay. Progress is the cube's z position between Begin and End as a rounded-up
 * percent, refreshed every tenth frame. Reaching 100 dispatches Win, which stops the music and,
 * two seconds later, disables touch and shows the game-over screen. A loss does the same at once
 * and logs the percent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour, IEventListener {
  public TouchControl touchControl;
	public GameObject GameOverScreen;

	public GameObject InGameCanvas;

	public Text GameOverPercent;
	public Text InGamePercent;

	public Transform Cube;
	public Transform Begin;
	public Transform End;

  public AudioSource audioSource;

  /// <summary>
  /// win blocks CalculateProgress from dispatching Win again; animationStarted makes the centering
  /// in Update happen once.
  /// </summary>
  private bool win;
  private bool animationStarted;

  public void Start()
  {
    AddEventHandlers();
  }

  public void OnDestroy()
  {
    RemoveEventHandlers();
  }
  
  public void AddEventHandlers()
  {
    EventDispatcher.Instance.AddEventHandler(EventID.Lose, OnLose);
    EventDispatcher.Instance.AddEventHandler(EventID.Win, OnWin);
    EventDispatcher.Instance.AddEventHandler(EventID.Start, OnStarted);
  }

  public void RemoveEventHandlers()
  {
    EventDispatcher.Instance.RemoveEventHandler(EventID.Lose, OnLose);
    EventDispatcher.Instance.RemoveEventHandler(EventID.Win, OnWin);
    EventDispatcher.Instance.RemoveEventHandler(EventID.Start, OnStarted);
  }

  void Update()
  {
    if (Input.GetKeyDown(KeyCode.P)) {
      Debug.Break ();
    }
		if(Time.frameCount % 10 == 0) {
			// Показываем прогресс только в игре
			ShowProgress(InGamePercent);
		}

    if (win && !animationStarted) {
      animationStarted = true;
      touchControl.Center = true;
    }
	}

  void ShowProgress(Text text)
  {
    int Percent = CalculateProgress();

    text.text = Percent + "%";
  }

  int CalculateProgress()
  {
    float TotalWay = End.position.z - Begin.position.z;

		float currWay = this.Cube.position.z - Begin.position.z;
    // Example: Begin z 0, End z 50 and cube z 24.2 give 48.4, rounded up to 49; a cube past End
    // goes over 100 and is clamped below.
    int Percent = Mathf.CeilToInt(100.0f * currWay / TotalWay);
	
    if (Percent > 100) {
      Percent = 100;
    }
    // Win is raised here rather than by a trigger, so it is noticed only when progress is next
    // calculated.
    if (Percent == 100 && !win) {
      EventDispatcher.Instance.Dispatch(EventID.Win);
    }
    return Percent;
  }

  void OnLose(System.EventArgs args)
  {
    touchControl.enabled = false;
    GameOverScreen.SetActive (true);
    audioSource.Stop ();
		ShowProgress(GameOverPercent);

    GoogleAnalytics.instance.LogEvent("lose", "lose");
    GoogleAnalytics.instance.LogEvent("percent", GameOverPercent.text);
  }

  void OnWin(System.EventArgs args)
  {
    win = true;
    audioSource.Stop ();
    StartCoroutine(DelayedWin());

    GoogleAnalytics.instance.LogEvent("win", "win");
  }

  void OnStarted(System.EventArgs args)
  {
    audioSource.Play ();
    GoogleAnalytics.instance.LogEvent("started", "started");
  }

  IEnumerator DelayedWin()
  {
    // Ждать окончания анимации движения
    yield return new WaitForSeconds (2.0f);
    // Остановить управление
    touchControl.enabled = false;
    // Показать результаты
    GameOverScreen.SetActive (true);
		ShowProgress(GameOverPercent);
  }

  public void Play() {
    StartCoroutine(PlayThroughAnimation());
  }

  IEnumerator PlayThroughAnimation()
  {
    EventDispatcher.Instance.Dispatch(EventID.TransitionStart);
    yield return new WaitForSeconds(0.4f);
    // Reloading the active scene by name restarts the level with fresh state once the transition
    // has had time to play.
    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
  }
}
