/*
 * Fades out a character cut panel and then triggers fever in battle, and picks which character cut
 * scene to play. Each time the component is enabled, it waits 0.6 seconds, lowers the panel's
 * UIPanel alpha to zero, hides the panel, restores its alpha and calls UseFever on the battle
 * manager with the stored character index. setGameSceneInfo must have run before the fade ends,
 * since that last step reads the scene manager and index it stores. setFeverCharCode and
 * setCutSceneChar both hand their work to the shared CutSceneManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FeverCutScene : MonoBehaviour {

    /// <summary>
    /// Must carry a UIPanel component, since FeverStart fetches it with GetComponent and changes
    /// its alpha directly.
    /// </summary>
    public GameObject           CharCutPanel;
    public CutSceneManager      _cutscenemanager;

    TweenPosition               _CharCutTweenPos;
    /// <summary>
    /// Assigned only by setGameSceneInfo and read once, when the fade finishes, to reach the battle
    /// manager.
    /// </summary>
    NewGameSceneMgr             _NewGameSceneMgr;

    /// <summary>
    /// Character index passed to UseFever at the end of the fade.
    /// </summary>
    int                         _CharIndex;
    string                      charcode;

    void Awake()
    {
    }

    void OnEnable()
    {
        // Runs on every enable, so re-enabling the object replays the whole delay, fade and
        // UseFever call.
        StartCoroutine(FeverStart());
    }

    public IEnumerator FeverStart()
    {
        // Fixed pause before the fade begins.
        yield return new WaitForSeconds(0.6f);
        UIPanel cutback = CharCutPanel.GetComponent<UIPanel>();

        while (true)
        {
            // WaitForSeconds resumes no earlier than the next frame, so the fade takes at most one
            // step per frame however small this delay is.
            yield return new WaitForSeconds(0.01f);
            // From 1.0, steps of 0.03 first reach zero or below on the 34th step (1.0 / 0.03 is
            // about 33.3), which is about 34 frames at minimum.
            cutback.alpha -= 0.03f;

            // Compares with <= rather than == because repeated float subtraction overshoots zero
            // and never lands on it exactly.
            if (cutback.alpha <= 0)
            {
                CharCutPanel.SetActive(false);
                // Puts the alpha back to full after hiding, so the panel is fully visible the next
                // time it is activated and the next fade starts again from 1.
                cutback.alpha = 1.0f;
                // Fever is applied only after the panel has fully faded and been hidden, so the
                // battle effect never overlaps the cut panel.
                _NewGameSceneMgr.battleMgr.UseFever(_CharIndex);

                // Leaving the loop ends the coroutine; nothing else stops the fade once it has
                // started.
                break;
            }
        }
    }

    /// <summary>
    /// Plays the cut scene whose TYPE member matches the code's suffix, for example
    /// "character_009_A_R" plays TYPE.CH_009_A_R. A code with no case, null included, falls through
    /// the switch, so no cut scene plays and no error is raised. Not every character has every
    /// suffix; "character_003_A_N", for instance, does nothing.
    /// </summary>
    public void setFeverCharCode(string code)
    {
        // A new character code needs both a matching CutSceneManager.TYPE member and a case here
        // before it plays anything.
        switch(code)
        {
            case "character_001_D_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_001_D_N); break;
            case "character_001_D_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_001_D_R); break;
            case "character_001_D_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_001_D_U); break;
            case "character_001_D_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_001_D_L); break;

            case "character_002_S_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_002_S_N); break;
            case "character_002_S_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_002_S_R); break;
            case "character_002_S_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_002_S_U); break;
            case "character_002_S_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_002_S_L); break;

            case "character_003_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_003_A_R); break;
            case "character_003_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_003_A_U); break;

            case "character_004_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_004_A_U); break;
            case "character_004_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_004_A_L); break;

            case "character_005_D_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_005_D_U); break;
            case "character_005_D_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_005_D_L); break;

            case "character_006_S_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_006_S_R); break;
            case "character_006_S_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_006_S_U); break;

            case "character_007_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_007_A_L); break;
            case "character_007_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_007_A_U); break;

            case "character_008_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_008_A_U); break;
            case "character_008_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_008_A_L); break;

            case "character_009_A_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_009_A_N); break;
            case "character_009_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_009_A_R); break;          
            case "character_009_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_009_A_U); break; 
            case "character_009_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_009_A_L); break;

            case "character_010_D_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_010_D_N); break;
            case "character_010_D_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_010_D_R); break;       
            case "character_010_D_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_010_D_U); break;
            case "character_010_D_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_010_D_L); break;

            case "character_011_D_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_011_D_R); break;
            case "character_011_D_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_011_D_U); break;

            case "character_012_A_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_012_A_N); break;
            case "character_012_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_012_A_R); break;
            case "character_012_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_012_A_U); break;
            case "character_012_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_012_A_L); break;

            case "character_013_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_013_A_R); break;
            case "character_013_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_013_A_U); break;

            case "character_014_S_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_014_S_R); break;
            case "character_014_S_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_014_S_U); break;
            case "character_014_S_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_014_S_L); break;

            case "character_015_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_015_A_R); break;
            case "character_015_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_015_A_U); break;
            case "character_015_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_015_A_L); break;

            case "character_016_D_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_016_D_R); break;
            case "character_016_D_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_016_D_U); break;
            case "character_016_D_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_016_D_L); break;

            case "character_017_A_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_017_A_N); break;
            case "character_017_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_017_A_R); break;
            case "character_017_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_017_A_U); break;
            case "character_017_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_017_A_L); break;

            case "character_018_A_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_018_A_N); break;
            case "character_018_A_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_018_A_R); break;
            case "character_018_A_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_018_A_U); break;
            case "character_018_A_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_018_A_L); break;     

            case "character_019_S_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_019_S_R); break;
            case "character_019_S_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_019_S_U); break;
            case "character_019_S_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_019_S_L); break;

            case "character_020_S_N": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_020_S_N); break;
            case "character_020_S_R": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_020_S_R); break;
            case "character_020_S_U": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_020_S_U); break;
            case "character_020_S_L": _cutscenemanager.CutScenePlay(CutSceneManager.TYPE.CH_020_S_L); break;
        }
    }

    /// <summary>
    /// Call before the fade ends, which is at least 0.6 seconds plus the fade after enabling, or
    /// the fade's last step has no scene manager to call.
    /// </summary>
    public void setGameSceneInfo(NewGameSceneMgr NewGameSceneMgr, int charindex)
    {
        _NewGameSceneMgr = NewGameSceneMgr;
        _CharIndex       = charindex;
    }

    /// <summary>
    /// Passes the three party codes to the cut scene manager unchanged and in the same order.
    /// </summary>
    public void setCutSceneChar(string party1, string party2, string party3)
    {
        _cutscenemanager.CutSceneCharSetting(party1, party2, party3);
    }

}
