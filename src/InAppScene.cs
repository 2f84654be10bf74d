using UnityEngine;

/// <summary>
/// The in-app shop page: the rotation character for dia, the packages and the boosts, sold through the
/// top bar's ShopGetPopup and DiaShopPopup.
/// </summary>
public class InAppScene : SceneClass
{
    // 인앱 상품표: 패키지 화면, 상품, 구입 후 계정에 저장하는 아이템.
    // 다이아와 골드는 DiaShopPopup.ProcessPurchase가 주고(other_2, other_3), 아무것도 주지 않는 other_1은 부스트를 담는다.
    string[][] products = new string[][]
    {
        new string[] { "Package", DiaShopPopup.productId6, "경험치 1일 부스트", "골드 1일 부스트" },
        new string[] { "Package_1", DiaShopPopup.productId7 },
        new string[] { "Package_2", DiaShopPopup.productId8 },
    };

    /// <summary>
    /// Checks the rotation character with the server, then shows the pack; its button buys it for dia
    /// (an owned character turns into stones).
    /// </summary>
    public void BtnCharacterPack()
    {
        CoinDataManager coinDataManager = bdFramework.coinDataManager;
        string code = coinDataManager.RotationCharacCode;
        CharacterData.character_ability character = CharacterData.Instance._character_ability.Find((CharacterData.character_ability item) =>
            {
                return item.code.Equals(code);
            });

        user.Check_Character_InAppShop(code, (check) =>
        {
            coinDataManager.shopGetPopup.Show("CharacterPack", code, character.name, null, 0);
        });
    }

    /// <summary>
    /// The button's name is the package view (Package, Package_1, Package_2); its OK buys the product.
    /// </summary>
    public void BtnPackage(Transform trans)
    {
        string[] product = System.Array.Find(products, (string[] p) => p[0].Equals(trans.name));
        bdFramework.coinDataManager.shopGetPopup.Show(trans.name, trans.name, null, null, 0, (bool ok) =>
        {
            bdFramework.coinDataManager.diaShopPopup.BtnOther(product[1], Purchased);
        });
    }

    // 부스트는 첫 상품(other_1)에 담겨 있다.
    public void BtnBoost()
    {
        bdFramework.coinDataManager.diaShopPopup.BtnOther(products[0][1], Purchased);
    }

    // 결제된 상품의 아이템을 계정에 저장하고 부스트를 다시 받는다.
    void Purchased(string productId)
    {
        string[] product = System.Array.Find(products, (string[] p) => p[1].Equals(productId));
        if (product != null)
        {
            for (int i = 2; i < product.Length; i++)
            {
                user.Set_User_InAppShop(product[i]);
            }
        }
        Singleton<GameManager>.Instance.GetBoost();
    }

    public void GotoLoby()
    {
        Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    void Update()
    {
        // Back closes a popup first, else returns to the lobby.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameManager.bdFramework.popupList.Count > 0)
            {
                ClosePopup(true);
            }
            else
            {
                GotoLoby();
            }
        }
    }
}
