using UnityEngine;

/// <summary>
/// Start and Update are empty; the component does no work.
/// </summary>
public class DisableEventSystem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
