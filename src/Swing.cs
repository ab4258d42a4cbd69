using UnityEngine;

public class Swing : MonoBehaviour
{
    public float Speed = 4.0f;
    public float Min;
    public float Max = 180.0f;
    private float startTime;

    void OnEnable()
    {
        startTime = Time.time;
    }

    public void Update()
    {
        Vector3 localEulerAngles = transform.localEulerAngles;
        // The cosine is scaled by 0.6 and shifted by 0.5, so it ranges from -0.1 to 1.1. Clamping
        // it to 0..1 holds the angle briefly at Min and at Min + Max.
        localEulerAngles.z = Min + Max * Mathf.Max(0, Mathf.Min(1, Mathf.Cos(Speed * (Time.time - startTime)) * 0.6f + 0.5f));
        transform.localEulerAngles = localEulerAngles;
    }
}
