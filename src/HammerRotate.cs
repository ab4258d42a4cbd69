using UnityEngine;

public class HammerRotate : MonoBehaviour
{
    public float Speed = 4.0f;
    private float startTime;

    void OnEnable()
    {
        startTime = Time.time;
    }

    public void Update()
    {
        Vector3 eulerAngles = transform.eulerAngles;
        // Over each pi seconds the y angle runs from 90 down to 0 by the absolute cosine, then,
        // mirrored as 360 minus it, on to 270, which is -90.
        eulerAngles.y = 90.0f * Mathf.Abs(Mathf.Cos(Time.time - startTime));

        float n = (Time.time - startTime) / Mathf.PI;
        n -= Mathf.Floor(n);

        if (n > 0.5f) {
            eulerAngles.y = 360.0f - eulerAngles.y;
        }

        transform.localEulerAngles = eulerAngles;
    }
}
