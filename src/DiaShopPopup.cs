/*
 * Runs the in-app shop through Unity IAP. Init fills the lookup tables and registers eight
 * consumable products, after which the store calls OnInitialized or OnInitializeFailed. Buttons
 * call BtnDia or BtnOther, which map a button key to a store product id and start the purchase
 * through BuyProductID. The store then reports to ProcessPurchase, which runs any stored callback
 * and credits the matching dia or gold, or to OnPurchaseFailed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class DiaShopPopup : Popup, IStoreListener {								
    
    /// <summary>
    /// Set only by BtnOther and invoked by ProcessPurchase with the purchased product id.
    /// </summary>
    System.Action<string>callbackInApp;
	
	IStoreController storeController;
	IExtensionProvider extensionProvider;
	
	public const string productId1 = "dia_1";
	public const string productId2 = "dia_2";
	public const string productId3 = "dia_3";
	public const string productId4 = "dia_4";
	public const string productId5 = "dia_5";
	public const string productId6 = "other_1";
	public const string productId7 = "other_2";
    public const string productId8 = "other_3";

    /// <summary>
    /// Holds an integer for each button key also used in DiaId.
    /// </summary>
    private Dictionary<string,int> DiaPay = new Dictionary<string, int> ();
    /// <summary>
    /// Maps button keys (the capitalised "Dia_n" names and the other_n ids) to store product ids.
    /// </summary>
    private Dictionary<string,string> DiaId = new Dictionary<string,string>();

    /// <summary>
    /// Dictionary.Add throws on a key that already exists, so Init must run only once per instance.
    /// </summary>
    public override void Init(){
        base.Init ();
				
        DiaPay.Add("Dia_1",3000);
        DiaPay.Add("Dia_2",5000);
        DiaPay.Add("Dia_3",10000);
        DiaPay.Add("Dia_4",30000);
        DiaPay.Add("Dia_5",50000);
		DiaPay.Add(productId6,9900);
		DiaPay.Add(productId7,14900);
		DiaPay.Add(productId8,14900);
		
		DiaId.Add("Dia_1", productId1);
		DiaId.Add("Dia_2", productId2);
		DiaId.Add("Dia_3", productId3);
		DiaId.Add("Dia_4", productId4);
		DiaId.Add("Dia_5", productId5);
		DiaId.Add(productId6, productId6);
		DiaId.Add(productId7, productId7);
		DiaId.Add(productId8, productId8);
		
		InitializePurchasing();
    }
	
	public override void Show() {
		base.Show();
	}
	
	public override void Close()
	{
		base.Close();
	}

    // 기타 상점 옵션 선택
    public void BtnOther(string buyType="", System.Action<string>callBack=null){
        // buyType must be a DiaId key such as "other_2"; the default empty string is not one, and
        // the lookup throws KeyNotFoundException.
        callbackInApp = callBack;
        BuyProductID (DiaId[buyType]);
    }

    //다이아 선택
	public void BtnDia(Transform trans) {
        // The Transform's name is the key, so a button named "Dia_2" buys "dia_2", and a name
        // missing from DiaId throws KeyNotFoundException.
        BuyProductID (DiaId[trans.name]);
	}
		
	/// <summary>
	/// Only logs; IsInitialized stays false, so BuyProductID then does nothing.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error){
		Debug.Log ("Billing failed to initialize!");
		switch (error)
		{
	    case InitializationFailureReason.AppNotKnown:
	        Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
		    break;
		case InitializationFailureReason.PurchasingUnavailable:
		    Debug.Log("Billing disabled!");
				        break;
		case InitializationFailureReason.NoProductsAvailable:
		    Debug.Log("No products available for purchase!");
				        break;
		}
	}
	
	/// <summary>
	/// Both references are set only in OnInitialized, so this stays false until the store has
	/// finished initializing.
	/// </summary>
	private bool IsInitialized(){
        return storeController != null && extensionProvider != null;
			
	}
	//기존 결제 초기화
	public void InitializePurchasing() 
	{
    	// Keeps the products from being registered a second time once the store is ready.
    	// Initialization finishes later, and the store reports back through OnInitialized or
    	// OnInitializeFailed on this listener.
    	if (IsInitialized()) {
			return ;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		builder.AddProduct(productId1, ProductType.Consumable);
		builder.AddProduct(productId2, ProductType.Consumable);
		builder.AddProduct(productId3, ProductType.Consumable);
		builder.AddProduct(productId4, ProductType.Consumable);
		builder.AddProduct(productId5, ProductType.Consumable);
		builder.AddProduct(productId6, ProductType.Consumable);
		builder.AddProduct(productId7, ProductType.Consumable);
		builder.AddProduct(productId8, ProductType.Consumable);
		
		UnityPurchasing.Initialize(this, builder);
	}
	
	//상품 찾은후 구매절차 시작
	public void BuyProductID(string productId)
	{
		// Nothing happens and no message is shown if the store is not ready, the id is unknown or
		// the product cannot be bought; any exception is caught and dropped. After
		// InitiatePurchase the outcome arrives later through ProcessPurchase or OnPurchaseFailed.
		try
		{
            if (IsInitialized())
			{
                Product product = storeController.products.WithID(productId);
			
    			if (product != null && product.availableToPurchase)
    			{
                    storeController.InitiatePurchase(product);
    			}else{
				}
			}else{
			}
		}catch (System.Exception)
		{
		}
	}
	
	//구매 복구
	public void RestorePurchase()
	{
        if (!IsInitialized())
		{
			return;
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
		
		}
	}
	
	//초기화 성공시 콜백(*이름 바뀌면 안된다*)
	public void OnInitialized(IStoreController sc, IExtensionProvider ep)
	{
		// This method's name and signature come from IStoreListener, which is how the store
		// reaches it after UnityPurchasing.Initialize.
		storeController = sc;
		extensionProvider = ep;
	}
	
	//구매 완료 후
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
        // The callback runs before crediting, whatever the product. The dia branches log the
        // balance before and after the purchase, then add to ServerData and send the same amount
        // through Set_MyGold; for example, dia 100 buying dia_3 logs 100 and 1250. other_1 only
        // logs. Returning Complete tells the store the consumable purchase is finished and need
        // not be delivered again.
        if(callbackInApp!=null){
            callbackInApp(args.purchasedProduct.definition.id);
        }
		switch (args.purchasedProduct.definition.id) {
    		    
			    case productId1:
				    Debug.Log("productId1 : dia_1");
                    user.LogInput("다이아 구입창", "현재 : " + ServerData.dia + " / 구입후 : " + (ServerData.dia + 300));

                    ServerData.dia += 300;
                    user.Set_MyGold(0,300,0);
				    break;
				    
			    case productId2:
				    Debug.Log("productId2 : dia_2");
                    user.LogInput("다이아 구입창", "현재 : " + ServerData.dia + " / 구입후 : " + (ServerData.dia + 550));

                    ServerData.dia += 550;
                    user.Set_MyGold(0,550,0);
				    break;
				    
			    case productId3:
				    Debug.Log("productId3 : dia_3");
                    user.LogInput("다이아 구입창", "현재 : " + ServerData.dia + " / 구입후 : " + (ServerData.dia + 1150));

                    ServerData.dia += 1150;
                    user.Set_MyGold(0,1150,0);
				    break;
				    
			    case productId4:
				    Debug.Log("productId4 : dia_4");
                    user.LogInput("다이아 구입창", "현재 : " + ServerData.dia + " / 구입후 : " + (ServerData.dia + 3500));

                    ServerData.dia += 3500;
                    user.Set_MyGold(0,3500,0);
				    break;
				    
			    case productId5:
				    Debug.Log("productId5 : dia_5");
                    user.LogInput("다이아 구입창", "현재 : " + ServerData.dia + " / 구입후 : " + (ServerData.dia + 6000));

                    ServerData.dia += 6000;
                    user.Set_MyGold(0,6000,0);
				    break;
				    
			    case productId6:
					Debug.Log("productId6 : other_1");
				    break;
                case productId7:
                    Debug.Log("productId7 : other_2");
                    ServerData.dia += 1200;
                    user.Set_MyGold(0,1200,0);
                    break;

                case productId8:
                    Debug.Log("productId8 : other_3");
                    ServerData.dia += 1200;
                    ServerData.gold += 100000;
                    user.Set_MyGold(100000,1200,0);
                    break;

		}
		return PurchaseProcessingResult.Complete;
	}
	
	
	
	//구매 실패
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
    }
}
