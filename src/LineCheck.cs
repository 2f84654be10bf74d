using UnityEngine;

public class LineCheck : MonoBehaviour
{

    public GameObject CheckObj;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
        /// <summary>
        /// Remembers the last collider to enter. Only the object named End_LineTrigger hides what
        /// enters it.
        /// </summary>
        void OnTriggerEnter2D(Collider2D col)
    {
        CheckObj = col.gameObject;
        
        if (this.gameObject.name == "End_LineTrigger")
        {
                col.gameObject.SetActive(false);
        }
    }
}
