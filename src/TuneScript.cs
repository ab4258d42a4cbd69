using UnityEngine;

/// <summary>
/// Only the first instance survives; later copies destroy themselves, so Tune is initialised and
/// the launch session measured once per app run.
/// </summary>
public class TuneScript : MonoBehaviour
{
    static TuneScript instance;
    /// <summary>
    /// Called when the script gets first loaded during app launch.
    /// </summary>
    void Awake()
    {
        if (instance != null) {
            Destroy(gameObject); // This prevents multiple instances of the object
            return;
        } else {
            instance = this;
        }

        // Initialize Tune Tracker
        TuneSDK.Tune.Init("YOUR_ADVERTISER_ID", "YOUR_CONVERSION_KEY");
        // Measure the Session
        TuneSDK.Tune.MeasureSession();
        // Makes this game object persistent and not destroyed on Scene transitions
        DontDestroyOnLoad(this.gameObject);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Runs only on resume, not on pause, so each return to the app counts as a session.
        if (pauseStatus == false)
        {
            // Measure the Session
            TuneSDK.Tune.MeasureSession();
        }
    }
}
