using UnityEngine;

/// <summary>
/// Start and Update do nothing.
/// </summary>
public class Begins_System : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
