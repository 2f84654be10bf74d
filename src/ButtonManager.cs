/*
 * Routes a confirmation popup's button press to an action chosen by the popup's current state
 * string and by its button state, where 1 is the affirmative button and 0 the negative one. Most
 * branches end in Hide, which closes the popup through PopUpManager and then raises NoButtonFunc.
 * The nickname branch saves the nickname, then fetches the user and five inventory categories one
 * after another, each fetch started only inside the previous one's success callback. The scene
 * changes only when all six fetches report "success". Instance is assigned in Awake, so other code
 * can reach this component only after it has woken.
 */
using UnityEngine;
using System;

public class ButtonManager : MonoBehaviour {

    /// <summary>
    /// Holds the most recently awakened ButtonManager; a second one in a scene replaces the first.
    /// </summary>
    public static ButtonManager Instance;

    public delegate void NoBtnDel();
    /// <summary>
    /// Raised by Hide after the popup is closed, so its subscribers run on every path that hides,
    /// not only on a negative press.
    /// </summary>
    public static event NoBtnDel NoButtonFunc;

    public delegate void YesBtnDel();

    /// <summary>
    /// Raised only in the "DeleAction" state when the affirmative button is pressed, and before
    /// Hide runs.
    /// </summary>
    public static event YesBtnDel YesButtonFunc;

    /// <summary>
    /// Awake runs before any Start in the loaded scene, so components that read Instance in their
    /// own Start find it already set.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        
    }
    
    void Update()
    {

    }

    /// <summary>
    /// The state string is matched exactly and case-sensitively against the labels, and any unknown
    /// state falls to default, which only hides. A button state other than 0 or 1 matches neither
    /// inner branch, so the popup stays open. Example: state "NormalCreate" with button 1 calls
    /// BlackSmithMgr.OnState(0) and then Hide.
    /// </summary>
    public void ButtonSate()
        {
            switch (PopUpManager.Instance.getPopupState())
            {
                case "DISAGREE":
                   // Quits without hiding the popup or raising NoButtonFunc; Application.Quit has
                   // no effect inside the Unity editor.
                   ExitApp();
                   break;

                case "NICKNAME":
                    if (PopUpManager.Instance.GetButtonState() == 1)
                    {
                        NickNameManager.Instance.NickNameSave();
                        // Each fetch starts only when the previous callback returned exactly
                        // "success". Any other result ends the chain without a message, and this
                        // branch never calls Hide, so the popup remains on screen.
                        Singleton<GameManager>.Instance.bdFramework.user.Get_User(delegate(string ok)
                        {
                            if (ok.Equals("success"))
                            {
                                Singleton<GameManager>.Instance.bdFramework.user.Get_inventory_weapon(delegate(string weapon)
                                {
                                    if (weapon.Equals("success"))
                                    {
                                        Singleton<GameManager>.Instance.bdFramework.user.Get_inventory_armor(delegate(string armor)
                                        {
                                            if (armor.Equals("success"))
                                            {
                                                Singleton<GameManager>.Instance.bdFramework.user.Get_inventory_item(delegate(string item)
                                                {
                                                    if (item.Equals("success"))
                                                    {
                                                        Singleton<GameManager>.Instance.bdFramework.user.Get_inventory_character(delegate (string character)
                                                        {
                                                            if (character.Equals("success"))
                                                            {
                                                                Singleton<GameManager>.Instance.bdFramework.user.Get_inventory_puzzle(delegate(string puzzle)
                                                                {
                                                                    if (puzzle.Equals("success"))
                                                                    {
                                                                        // Reached only after the user, weapon, armor, item,
                                                                        // character and puzzle fetches have all succeeded,
                                                                        // in that order.
                                                                        IntroManager.Instance.Scenechange();
                                                                    }
                                                                });
                                                            }
                                                        });
                                                       
                                                    }
                                                });
                                            }
                                        });
                                    }
                                });
                            }
                        });
                       
                    }
                    else if (PopUpManager.Instance.GetButtonState() == 0)
                    {
                        Hide();
                    }
                    break;

                case "NormalCreate":
                   if (PopUpManager.Instance.GetButtonState() == 1)
                   {
                       // Both the create and the reforge confirmations pass 0 to OnState; the two
                       // cases differ only in their state label.
                       BlackSmithMgr.Instance.OnState(0);
                       Hide();
                   }
                   else if (PopUpManager.Instance.GetButtonState() == 0)
                   {
                       Hide();
                   }
                   break;

                case "NormalReforge":
                   if (PopUpManager.Instance.GetButtonState() == 1)
                   { 
                       BlackSmithMgr.Instance.OnState(0);
                       Hide();
                   } 
                   else if (PopUpManager.Instance.GetButtonState() == 0)
                   {
                       Hide();
                   }
                   break;

                case "NormalUpgrade":
                   if (PopUpManager.Instance.GetButtonState() == 1)
                   {
                       DateTime finishtime;
                       DateTime Createfinish = DateTime.Now;
                       // Finish time is the local time plus 50 seconds, e.g. a press at 12:00:00
                       // stores 12:00:50.
                       finishtime = Createfinish.AddSeconds(50);
                       PlayerPrefs.SetString("UpgradeChar", "hero_ch");
                       // Stored as the text of DateTime.ToString, so whatever reads it back must
                       // parse that same culture-dependent format.
                       PlayerPrefs.SetString("UpgradeFinishTime", finishtime.ToString());
                       AltarUpgradeMgr.instance.UpgradeOff();
                       Hide();
                   } 
                   else if (PopUpManager.Instance.GetButtonState() == 0)
                   {
                       Hide();
                   }
                   break;

                case "NormalSummon":
                   if (PopUpManager.Instance.GetButtonState() == 1)
                   {
                       DateTime finishtime;
                       DateTime Summonfinish = DateTime.Now;
                       // Same scheme as the upgrade case but with a 100-second offset, e.g.
                       // 12:00:00 becomes 12:01:40.
                       finishtime = Summonfinish.AddSeconds(100);
                       PlayerPrefs.SetString("SummonChar", "hero_ch");
                       PlayerPrefs.SetString("SummonFinishTime", finishtime.ToString());
                       AltarSummonMgr.instance.SummonOff();
                       Hide();
                   } 
                   else if (PopUpManager.Instance.GetButtonState() == 0)
                   {
                       Hide();
                   }
                   break;

                // Closes the popup whichever button was pressed.
                case "HIDE":
                   Hide();
                   break;

                case "DeleAction" :
                   
                    if (PopUpManager.Instance.GetButtonState() == 1)
                   {
                       // The null check is needed because invoking an event that has no
                       // subscribers throws NullReferenceException.
                       if ( YesButtonFunc != null )
                       {
                           YesButtonFunc();
                       }
                       Hide();
                   }
                   else if (PopUpManager.Instance.GetButtonState() == 0)
                   {
                       Hide();
                   }
                   break;

                default:
                   Hide();
                   break;
            }
        }


    public void ExitApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// Hides the popup first and only then notifies subscribers, so handlers of NoButtonFunc run
    /// with the popup already hidden.
    /// </summary>
    public void Hide()
    {
        PopUpManager.Instance.HidePopup();
        if (NoButtonFunc != null)
        {
            NoButtonFunc();
        }
    }
}
