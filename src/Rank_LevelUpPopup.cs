/*
 * Fills a blacksmith level-up popup with what a given level grants and then shows it. InitPopup
 * must run first: it initializes the base Popup and stores the scene whose isClick flag BtnOK
 * clears on closing. LevelUp_Show picks fixed texts and sprite names by the level string "2" to
 * "10". Levels 2 to 9 fill one material slot and turn off the second slot's container, while level
 * 10 fills and shows both. From level 8 on, the recipe label and sprite are turned off instead of
 * filled.
 */
using UnityEngine;

public class Rank_LevelUpPopup : Popup
{
    /// <summary>
    /// Scene reference set by InitPopup; BtnOK dereferences it, so InitPopup must be called before
    /// the OK button can be pressed.
    /// </summary>
    private BlackSmithScene blackSmith;

    [SerializeField]
    private UILabel lbRecipe;
    [SerializeField]
    private UISprite spRecipe;

    [SerializeField]
    private UILabel lbAbility;
    [SerializeField]
    private UISprite spAbility;
    
    [SerializeField]
    private UILabel lbSlot_1;
    [SerializeField]
    private UISprite spSlot_1;
    [SerializeField]
    private UILabel lbSlot_1_Count;

    [SerializeField]
    private UILabel lbSlot_2;
    [SerializeField]
    private UISprite spSlot_2;
    [SerializeField]
    private UILabel lbSlot_2_Count;
  
    public void InitPopup(BlackSmithScene _scene)
    {
        base.Init();
        this.blackSmith = _scene;
    }

    /// <summary>
    /// The level is matched as an exact string, so "02" or any value outside "2" to "10" leaves
    /// every widget as the previous call set it and still shows the popup. Example: "4" sets the
    /// recipe text, sprite altar_skill_3 for the ability, slot 1 to item_m_26 with count X2, and
    /// hides slot 2.
    /// </summary>
    public void LevelUp_Show(string _lv)
    {
        //레시피
        //능력치
        //슬롯_1
        //슬롯_1_수량
        //슬롯_2
        //슬롯_2_수량

        switch (_lv)
        {
            // 2
            case "2":
                lbRecipe.text = "희귀 무기 레시피";
                spAbility.spriteName = "smith_skill_3";
                lbAbility.text = "힘찬 풀무질 Lv.1";
                spSlot_1.spriteName = "item_m_26";
                lbSlot_1.text = "숫돌";
                lbSlot_1_Count.text = "X1";
                // The second slot is turned off by deactivating the parent of its count label;
                // spSlot_2 and lbSlot_2 are not touched here.
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;

            // 3
            case "3":
                lbRecipe.text = "희귀 방어구 레시피";
                spAbility.spriteName = "altar_skill_2";
                lbAbility.text = "숙련 기술자 Lv.1";
                spSlot_1.spriteName = "item_m_27";
                lbSlot_1.text = "코크스";
                lbSlot_1_Count.text = "X1";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;


            // 4
            case "4":
                lbRecipe.text = "영웅 무기 레시피";
                spAbility.spriteName = "altar_skill_3";
                lbAbility.text = "빠른 연마 Lv.1";
                spSlot_1.spriteName = "item_m_26";
                lbSlot_1.text = "숫돌";
                lbSlot_1_Count.text = "X2";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;

            // 5
            case "5":
                lbRecipe.text = "영웅 방어구 레시피";
                spAbility.spriteName = "smith_skill_3";
                lbAbility.text = "힘찬 풀무질 Lv.2";
                spSlot_1.spriteName = "item_m_27";
                lbSlot_1.text = "코크스";
                lbSlot_1_Count.text = "X2";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;


            // 6
            case "6":
                lbRecipe.text = "전설 무기 레시피";
                spAbility.spriteName = "altar_skill_2";
                lbAbility.text = "숙련 기술자 Lv.2";
                spSlot_1.spriteName = "item_m_26";
                lbSlot_1.text = "숫돌";
                lbSlot_1_Count.text = "X3";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;

            // 7
            case "7":
                lbRecipe.text = "전설 방어구 레시피";
                spAbility.spriteName = "altar_skill_3";
                lbAbility.text = "빠른 연마 Lv.2";
                spSlot_1.spriteName = "item_m_27";
                lbSlot_1.text = "코크스";
                lbSlot_1_Count.text = "X3";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;


            // 8
            case "8":
                // Levels 8, 9 and 10 deactivate the recipe sprite and label rather than write a
                // recipe text.
                this.spRecipe.gameObject.SetActive(false);
                this.lbRecipe.gameObject.SetActive(false);
                spAbility.spriteName = "smith_skill_3";
                lbAbility.text = "힘찬 풀무질 Lv.3";
                spSlot_1.spriteName = "item_m_26";
                lbSlot_1.text = "숫돌";
                lbSlot_1_Count.text = "X10";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;

            // 9
            case "9":
                this.spRecipe.gameObject.SetActive(false);
                this.lbRecipe.gameObject.SetActive(false);
                spAbility.spriteName = "altar_skill_2";
                lbAbility.text = "숙련 기술자 Lv.3";
                spSlot_1.spriteName = "item_m_27";
                lbSlot_1.text = "코크스";
                lbSlot_1_Count.text = "X10";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(false);
                break;


            // 10
            case "10":
                this.spRecipe.gameObject.SetActive(false);
                this.lbRecipe.gameObject.SetActive(false);
                spAbility.spriteName = "altar_skill_3";
                lbAbility.text = "빠른 연마 Lv.3";
                spSlot_1.spriteName = "item_m_26";
                lbSlot_1.text = "숫돌";
                lbSlot_1_Count.text = "X20";
                // Level 10 is the only case that writes the second slot's sprite, name and count
                // and turns its container back on.
                spSlot_2.spriteName = "item_m_27";
                lbSlot_2.text = "코크스";
                lbSlot_2_Count.text = "X20";
                this.lbSlot_2_Count.transform.parent.gameObject.SetActive(true);
                break;


            default:
                break;
        }
        // Runs for every input, including the default case, so an unmatched level still opens the
        // popup.
        base.Show();
    }
    
    /// <summary>
    /// Clears the scene's click guard before closing, so the scene's other buttons accept presses
    /// again.
    /// </summary>
    public void BtnOK()
    {
        blackSmith.isClick = false;
        base.Close();
    }


}
