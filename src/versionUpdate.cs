/*
 * Shows Application.version in the label on Awake.
 */
using UnityEngine;

public class versionUpdate : MonoBehaviour {

    public UILabel version;

	// Use this for initialization

    void Awake()
    {
        version.text = Application.version;
    }
	void Start () {
	
	}
}
