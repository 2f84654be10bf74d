/*
 * One row in the PvP user grid: PvpScene fills its labels through Init and hands it the scene,
 * which a click uses to show the shared user popup.
 */
using UnityEngine;

public class UserPvpItem : MonoBehaviour{

    PvpScene pvpScene;
    [SerializeField] private UILabel[] Infos;
    [SerializeField] private GameObject[] CharacterObj;
    [SerializeField] private UISprite[] BigCharacters;
    [SerializeField] private UISprite[] SubCharacters_1;
    [SerializeField] private UISprite[] SubCharacters_2;
    public void Init(string rank, string name, string total, string mainChar, string mainChar_lv, string subChar1, string subChar1_lv, string subChar2, string subChar2_lv)
    {
        Infos[0].text = rank;
        Infos[1].text = name;
        Infos[2].text = total;
    }


    public void SetpvpScene(PvpScene scene)
    {
        pvpScene = scene;
    }

    /// <summary>
    /// SetpvpScene must run first; PvpScene calls it right after Init.
    /// </summary>
    public void OnClickItem()
    {
        pvpScene.GetUesrInfoPopup().Show();
    }
    
}
