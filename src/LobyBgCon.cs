/*
 * Sets this object's UISprite to a lobby background chosen by the first '_'-separated part of
 * Constants.MAX_EP_STAGE, once at Start.
 */
using UnityEngine;

public class LobyBgCon : MonoBehaviour {

    UISprite MapSprite;
    void Awake()
    {
        MapSprite = transform.gameObject.GetComponent<UISprite>();
    }

    void Start() {
        if (Constants.MAX_EP_STAGE == null)
        {
            Constants.MAX_EP_STAGE = "0_0";
        }

        string Temp = Constants.MAX_EP_STAGE;
        string[] strArray = Temp.Split('_');


        // A null value becomes "0_0" and gives bg_main1, and "1_4" gives bg_main2. Only first
        // parts "0", "1" and "2" change the sprite; any other value keeps the current one.
        if (strArray[0] == "0")
        {
            MapSprite.spriteName = "bg_main1";
        }
        else if (strArray[0] == "1"){
            MapSprite.spriteName = "bg_main2";
        }
        else if (strArray[0] == "2")
        {
            MapSprite.spriteName = "bg_main3";
        }
    }

    void Update() {

    }
}
