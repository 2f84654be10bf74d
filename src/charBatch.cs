/*
 * Wires this object's button so that a click calls SaveSprite on the CharStageinfoMgr of the
 * object tagged MapManager.
 */
using UnityEngine;

public class charBatch : MonoBehaviour {

	public charBatch() {}


	void Awake() {
		gameObject.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate cl = new EventDelegate();
		cl.Set(GameObject.FindGameObjectWithTag("MapManager").GetComponent<CharStageinfoMgr>(), "SaveSprite");
		// Both children and the tagged object must exist when Awake runs, or this setup throws.
		cl.parameters[0].obj = transform.Find("spMainChar").gameObject;
		cl.parameters[1].obj = transform.Find("choice").gameObject;
		gameObject.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
