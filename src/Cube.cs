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
        // A cube below y = 0 has left the track; Lose is dispatched once, as the script then stops.
        if (this.transform.position.y < 0) {
            EventDispatcher.Instance.Dispatch (EventID.Lose);
            this.enabled = false;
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
