using UnityEngine;

public class Cube : MonoBehaviour
{
    public Material hit;
    int obstacle_layer;

    void Start()
    {
        obstacle_layer = LayerMask.NameToLayer ("Obstacle");
    }

    void FixedUpdate()
    {
        // A cube below y = 0 has left the track; Lose is dispatched on every physics step while it
        // stays below.
        if (this.transform.position.y < 0) {
            EventDispatcher.Instance.Dispatch (EventID.Lose);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.layer == obstacle_layer) {
            EventDispatcher.Instance.Dispatch (EventID.Lose);
            // Recolours the obstacle that was hit.
            collision.collider.gameObject.GetComponentInChildren<Renderer> ().material = hit;
        }
    }
}
