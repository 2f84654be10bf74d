/*
 * Fills one reward slot on the result screen from an item code and reports the reward to the scene
 * manager. The code is matched by substring against weapon, armor, character and Gold in that
 * order, with anything else treated as a material. Each branch sets the icon, grade sprite and
 * name, and most also roll stats or decide the reward form before calling the matching Server_Send
 * method. Characters that are already owned become summon stones through the scene's message
 * popup, and the count label is set last for every branch.
 */
using UnityEngine;
using LitJson;

public class ResultItemCtrl : MonoBehaviour
{
    NewGameSceneMgr gameScene;
    [SerializeField]
    private UISprite[] ItemImgs;

    [SerializeField]
    private UILabel ItemName;
    [SerializeField]
    private UILabel ItemCount;

    [SerializeField]
    private UIAtlas[] EqipAtlas;

    /// <summary>
    /// count defaults to 0; charFull decides whether a character reward is a whole character or a
    /// puzzle piece.
    /// </summary>
    public void Init(NewGameSceneMgr gamescene, string itemCode, int count = 000, bool charFull = false)
    {
        gameScene = gamescene;
        ItemImgs[0].spriteName = itemCode;

        
        // First match wins, so a code containing both weapon and armor is treated as a weapon.
        if (itemCode.Contains("weapon"))
        {
            ItemData.item_weapon data = ItemData.Instance._item_weapon.Find((ItemData.item_weapon item) =>
            {
                return item.Code.Equals(itemCode);
            });

            ItemName.text = data.Name;
            ItemImgs[0].atlas = EqipAtlas[0];
            ItemImgs[1].enabled = true;
            ItemImgs[1].spriteName = data.Grade;

            // Each attack stat is rolled within plus or minus 10 percent, e.g. MaxAtk 100 gives 90
            // to 110; the rolled floats are stored on data and truncated to int when sent.
            float maxAtkRange = data.MaxAtk * 1.1f;
            float maxAtkRange2 = data.MaxAtk * 0.9f;
            float minAtkRange = data.MinAtk * 1.1f;
            float minAtkRange2 = data.MinAtk * 0.9f;
            data.MaxAtk = UnityEngine.Random.Range(maxAtkRange2, maxAtkRange);
            data.MinAtk = UnityEngine.Random.Range(minAtkRange2, minAtkRange);

            // A negative base stat gives a negative range, so results are floored at 0.
            if (data.MaxAtk <= 0) data.MaxAtk = 0;
            if (data.MinAtk <= 0) data.MinAtk = 0;

            Debug.Log("Weapon Type = " + data.Type1);

            // Type1 is stored as text and must parse as an int, or int.Parse throws before the
            // send.
            gameScene.Server_Send_Weapon(data.Code, (int)data.MinAtk, (int)data.MaxAtk, int.Parse(data.Type1));
        }
        else if (itemCode.Contains("armor"))
        {
            ItemData.item_armor data = ItemData.Instance._item_armor.Find((ItemData.item_armor item) =>
            {
                return item.code.Equals(itemCode);
            });

            ItemName.text = data.name;
            ItemImgs[0].atlas = EqipAtlas[1];
            ItemImgs[1].enabled = true;
            ItemImgs[1].spriteName = data.rating;

            // Armor rolls the same plus or minus 10 percent, e.g. 50 gives 45 to 55.
            float maxAtkRange = data.armor * 1.1f;
            float minAtkRange = data.armor * 0.9f;
            data.armor = UnityEngine.Random.Range(minAtkRange, maxAtkRange);

            gameScene.Server_Send_Armor(data.code, (int)data.armor);
        }
        else if (itemCode.Contains("character"))
        {
            CharacterData.character_ability data = CharacterData.Instance._character_ability.Find((CharacterData.character_ability item) =>
            {
                return item.code.Equals(itemCode);
            });
            Inventory_class.character getChar = BeginsData.Instance._inventorData._character.Find((Inventory_class.character item) =>
                {
                    return item.code.Equals(itemCode);
                });

            string[] CodeRating = itemCode.Split(new char[] { '_' });

            string message = "이미 보유한 캐릭터 입니다.\n 획득한 캐릭터는 자동 분해 됩니다. 소환석 ";
            int addMaterial = 0;

            ItemImgs[0].atlas = EqipAtlas[2];

            // Frame sprite follows the same rule as the character card: code parts 0 and 1 plus a
            // to d by grade.
            switch (CodeRating[3])
            {
                case "N":
                    ItemImgs[0].spriteName = "box_" + CodeRating[0] + "_" + CodeRating[1] + "a";
                    break;
                case "R":
                    ItemImgs[0].spriteName = "box_" + CodeRating[0] + "_" + CodeRating[1] + "b";
                    break;
                case "U":
                    ItemImgs[0].spriteName = "box_" + CodeRating[0] + "_" + CodeRating[1] + "c";
                    break;
                case "L":
                    ItemImgs[0].spriteName = "box_" + CodeRating[0] + "_" + CodeRating[1] + "d";
                    break;
            }
            ItemImgs[1].spriteName = CodeRating[3];

            // With charFull set, an owned character is turned into summon stones instead of being
            // sent; each grade yields four times the one below: 10, 40, 160, 640.
            if (charFull)
            {
                if (getChar != null)
                {
                    switch (CodeRating[3])
                    {
                        case "N":
                            addMaterial = 10;
                            break;
                        case "R":
                            addMaterial = 40;
                            break;
                        case "U":
                            addMaterial = 160;
                            break;
                        case "L":
                            addMaterial = 640;
                            break;
                    }
                    message += addMaterial.ToString();
                    message += "개를 획득했습니다.";
                    // The stone count travels with the message so the popup can report it later.
                    gameScene.SetMessage(message, addMaterial);
                    gameScene.SetPopupCheck(true);
                }
                else
                {
                    ItemName.text = data.name;
                    gameScene.Server_Send_Character(data.code);
                }
            }
            else
            {
                // Without charFull the reward is a puzzle piece; int Random.Range excludes the
                // upper bound, so the suffix is 1 to 9, and the label text itself is what is sent.
                ItemImgs[0].spriteName = "puzzle_box";
                int num = Random.Range(1, 10);
                ItemName.text = data.name+ "_" + num;
                gameScene.Server_Send_Puzzle(ItemName.text);
            }
        }
        else if(itemCode.Contains("Gold"))
        {
            ItemImgs[0].spriteName = "item_m_01";
            ItemImgs[1].enabled = false;

            // Gold only updates the display; no server call is made here.
            ItemName.text = "골드 " + count;
        }
        else
        {
            ItemImgs[0].spriteName = itemCode;
            ItemImgs[1].enabled = false;
         
            ItemData.item_material data = ItemData.Instance._item_material.Find((ItemData.item_material item) =>
               {
                   return item.code.Equals(itemCode);
               });
            if (!data.Equals(null))
            {
                ItemName.text = data.name;
            }
            
            gameScene.Server_Send_Material(itemCode, count);
        }
        // The count label shows only for two or more items and never for gold, whose amount is
        // already in the name.
        if (count < 2 || itemCode.Contains("Gold")) ItemCount.enabled = false;
        else
        {
            ItemCount.enabled = true;
            ItemCount.text = "x" + count.ToString();
        }
    }
}
