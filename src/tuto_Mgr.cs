/*
 * Walks the player through eighteen tutorial panels in a fixed order. Init shows tuto1, and each
 * tutoNbut hides panel N and shows panel N+1. None of the step methods checks which panel is
 * currently showing. tuto18but hides the last panel and stores "TutoEND" under "Tuto", which stops
 * Help from calling Init again.
 */
using UnityEngine;

public class tuto_Mgr : MonoBehaviour {

    public GameObject tuto1;
    public GameObject tuto2;
    public GameObject tuto3;
    public GameObject tuto4;
    public GameObject tuto5;
    public GameObject tuto6;    
    public GameObject tuto7;
    public GameObject tuto8;
    public GameObject tuto9;
    public GameObject tuto10;
    public GameObject tuto11;
    public GameObject tuto12;
    public GameObject tuto13;
    public GameObject tuto14;
    public GameObject tuto15;
    public GameObject tuto16;
    public GameObject tuto17;
    public GameObject tuto18;

    /// <summary>
    /// Only turns tuto1 on; it does not hide the other panels or change the saved "Tuto" value.
    /// </summary>
    public void Init()
    {
        tuto1.SetActive(true);        
    }

    /// <summary>
    /// Steps must run in order, since each one assumes its own panel is the one showing.
    /// </summary>
    public void tuto1but()
    {
        tuto1.SetActive(false);
        tuto2.SetActive(true);
    }
    public void tuto2but()
    {
        tuto2.SetActive(false);
        tuto3.SetActive(true);
    }
    public void tuto3but()
    {
        tuto3.SetActive(false);
        tuto4.SetActive(true);
    }
    public void tuto4but()
    {
        tuto4.SetActive(false);
        tuto5.SetActive(true);
    }
    public void tuto5but()
    {
        tuto5.SetActive(false);
        tuto6.SetActive(true);
    }
    public void tuto6but()
    {
        tuto6.SetActive(false);
        tuto7.SetActive(true);
    }
    public void tuto7but()
    {
        tuto7.SetActive(false);
        tuto8.SetActive(true);
    }
    public void tuto8but()
    {
        tuto8.SetActive(false);
        tuto9.SetActive(true);
    }
    public void tuto9but()
    {
        tuto9.SetActive(false);
        tuto10.SetActive(true);
    }
    public void tuto10but()
    {
        tuto10.SetActive(false);
        tuto11.SetActive(true);
    }
    public void tuto11but()
    {
        tuto11.SetActive(false);
        tuto12.SetActive(true);
    }
    public void tuto12but()
    {
        tuto12.SetActive(false);
        tuto13.SetActive(true);
    }
    public void tuto13but()
    {
        tuto13.SetActive(false);
        tuto14.SetActive(true);
    }
    public void tuto14but()
    {
        tuto14.SetActive(false);
        tuto15.SetActive(true);
    }
    public void tuto15but()
    {
        tuto15.SetActive(false);
        tuto16.SetActive(true);
    }
    public void tuto16but()
    {
        tuto16.SetActive(false);
        tuto17.SetActive(true);
    }
    public void tuto17but()
    {
        tuto17.SetActive(false);
        tuto18.SetActive(true);
    }
    /// <summary>
    /// The last step shows no further panel.
    /// </summary>
    public void tuto18but()
    {
        tuto18.SetActive(false);
        // Once "TutoEND" is stored, the "startTuto" checks in Help.end and Help.but fail, so Init
        // is no longer called from the help screens.
        PlayerPrefs.SetString("Tuto", "TutoEND");
    }
}
