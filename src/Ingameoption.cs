/*
 * Drives an in-game options panel. Opening it pauses the game with a Time.timeScale of 0, and
 * closing it or leaving for the lobby sets the scale back to 1. The BGM and SFX buttons store 1 or
 * 0 in PlayerPrefs, pass the choice to the sound manager and switch which object of each on/off
 * pair is shown. OnEnable rebuilds both pairs from the saved values each time the object is
 * enabled.
 */
using UnityEngine;

public class Ingameoption : MonoBehaviour
{
    public GameObject optionPan;
    public GameObject bgOn;
    public GameObject bgOff;
    public GameObject sfxOn;
    public GameObject sfxOff;

    void Start()
    {      
    }

    private void OnEnable()
    {
        // Any value but 1, including the default 0 for a key never saved, shows the off state.
        if (PlayerPrefs.GetInt("BGM").Equals(1))
        {
            bgOn.SetActive(true);
            bgOff.SetActive(false);
        }
        else
        {
            bgOn.SetActive(false);
            bgOff.SetActive(true);
        }
        if (PlayerPrefs.GetInt("SFX").Equals(1))
        {
            sfxOn.SetActive(true);
            sfxOff.SetActive(false);
        }
        else
        {
            sfxOn.SetActive(false);
            sfxOff.SetActive(true);
        }
    }
    void Update()
    {
    }


    public void btnOption(GameObject option)
    {
        optionPan.SetActive(true);
        Time.timeScale = 0;
    }

    public void Exit()
    {
        optionPan.SetActive(false);
        Time.timeScale = 1;
    }

    public void GotoLoby()
    {
        // timeScale is global, so it is reset first or the loading scene would run paused if the
        // panel was open.
        Time.timeScale = 1;
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        SceneManager.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void BtnBGM_on()
    {
        PlayerPrefs.SetInt("BGM", 1);
        GameManager.Instance.bdFramework.soundManager.SetUseBGM(true);
        bgOn.SetActive(true);
        bgOff.SetActive(false);
    }

    public void BtnBGM_off()
    {
        PlayerPrefs.SetInt("BGM", 0);
        GameManager.Instance.bdFramework.soundManager.SetUseBGM(false);
        bgOn.SetActive(false);
        bgOff.SetActive(true);
    }

    public void BtnSFX_on()
    {
        PlayerPrefs.SetInt("SFX", 1);
        GameManager.Instance.bdFramework.soundManager.SetUseSound(true);
        sfxOn.SetActive(true);
        sfxOff.SetActive(false);

    }
    public void BtnSFX_off()
    {
        PlayerPrefs.SetInt("SFX", 0);
        GameManager.Instance.bdFramework.soundManager.SetUseSound(false);
        sfxOn.SetActive(false);
        sfxOff.SetActive(true);

    }
}
