using UnityEngine;

public class launch : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Starts the Partytrack SDK once when this object starts; the arguments are passed as they
		// stand.
		Partytrack.start(1, "sample");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
