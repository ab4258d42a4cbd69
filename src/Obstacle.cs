/*
 * Any collision with this object dispatches Lose, whatever hits it.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        EventDispatcher.Instance.Dispatch(EventID.Lose);
    }
}
