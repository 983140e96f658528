using UnityEngine;

/// <summary>
/// This has no behaviour; it only exists as a component.
/// </summary>
public class EventObjectScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
