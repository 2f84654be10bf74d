/*
 * Steps the player through nine help panels, one at a time. Each call to but hides the first
 * showing panel in the order help_1 to help_9 and shows the next one. On the last panel, or when
 * end is called, it calls Init on the lobby's _tutomgr while the saved "Tuto" preference still
 * reads "startTuto", then hides this object. The grid is laid out again whenever the object is
 * enabled.
 */
using UnityEngine;

public class Help : MonoBehaviour {

    public GameObject help_1;
    public GameObject help_2;
    public GameObject help_3;
    public GameObject help_4;
    public GameObject help_5;
    public GameObject help_6;
    public GameObject help_7;
    public GameObject help_8;
    public GameObject help_9;
    public UIGrid grid;

	void OnEnable () {
        grid.Reposition();
	}

    public void end()
    {

        // A missing "Tuto" key reads as "startTuto", so the tutorial is launched until tuto_Mgr
        // stores "TutoEND" after its last step.
        string _str = PlayerPrefs.GetString("Tuto", "startTuto");
        if (_str.Equals("startTuto"))
        {
            LobbyManager.Instance._tutomgr.Init();
        }
        this.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Only the first active panel in the order help_1 to help_9 is advanced, so any later panel
    /// that is also active stays on. If no panel is active, the call does nothing.
    /// </summary>
    public void but()
    {
        if (help_1.activeSelf == true)
        {
            help_1.SetActive(false);
            help_2.SetActive(true);

        }
        else if (help_2.activeSelf == true)
        {
            help_2.SetActive(false);
            help_3.SetActive(true);

        }
        else if (help_3.activeSelf == true)
        {
            help_3.SetActive(false);
            help_4.SetActive(true);

        }
        else if (help_4.activeSelf == true)
        {
            help_4.SetActive(false);
            help_5.SetActive(true);

        }
        else if (help_5.activeSelf == true)
        {
            help_5.SetActive(false);
            help_6.SetActive(true);

        }
        else if (help_6.activeSelf == true)
        {
            help_6.SetActive(false);
            help_7.SetActive(true);

        }
        else if (help_7.activeSelf == true)
        {
            help_7.SetActive(false);
            help_8.SetActive(true);

        }
        else if (help_8.activeSelf == true)
        {
            help_8.SetActive(false);
            help_9.SetActive(true);

        }
        else if (help_9.activeSelf == true)
        {
            // Leaving the last panel follows the same check as end.
            help_9.SetActive(false);

            string _str = PlayerPrefs.GetString("Tuto", "startTuto");
            if (_str.Equals("startTuto"))
            {
                LobbyManager.Instance._tutomgr.Init();
            }
            this.gameObject.SetActive(false);
        }

    }

}
