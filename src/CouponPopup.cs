/*
 * Takes the coupon number typed into lblCoupon, has user.CheckCoupon check it, and answers the
 * returned status string with a message popup. On success it grants 1000 dia once the player
 * confirms.
 */
using UnityEngine;

public class CouponPopup : Popup {
	
	public UILabel lblCoupon;
	
	private CoinDataManager coinDataManager;

	/// <summary>
	/// The CoinDataManager given here supplies the showPopup used for every result message.
	/// </summary>
	public void Init(CoinDataManager _coinDataManager) {
		base.Init();
		
		lblCoupon.text = string.Empty;

		coinDataManager = _coinDataManager;
	}
	
	public override void Show() {
		base.Show();
		
	}
	
	public override void Close() {
		base.Close();
	}

	public void BtnOk() {
		
		var number = lblCoupon.text;
		
		// Statuses are matched by exact string, and any other status shows nothing. The reward
		// goes to both ServerData.dia and Set_MyGold only when the message's ok is true.
		user.CheckCoupon(number, (check)=>{
			if(check.Equals("success")) {
				this.Close();		
                user.LogInput("쿠폰 등록", "쿠폰 : " + number);

				coinDataManager.showPopup.Show("쿠폰 등록에 성공했습니다!\n확인 버튼을 터치하면 보상을 받을 수 있습니다.", ok=>{
					if(ok) {
						ServerData.dia += 1000;
						user.Set_MyGold(0,1000,0);
						user.Set_User_InAppShop("쿠폰 소환팩");
						Singleton<GameManager>.Instance.GetBoost();
					}
				});
				
			} else if(check.Equals("coupon not exist")) {
				
				coinDataManager.showPopup.Show(
				"쿠폰 번호가 일치하지 않습니다.\n쿠폰 번호를 다시 확인 해주세요.", 
				ok=>{
				});
				
			} else if(check.Equals("coupon no insert")) {
				
				coinDataManager.showPopup.Show(
				"이미 사용된 쿠폰입니다.", 
				ok=>{
				});
				
			} else if(check.Equals("coupon insert yet")) {

				coinDataManager.showPopup.Show(
				"이미 보상을 받으셨습니다.", 
				ok=>{
				});
				
			}
		});
		
		
		
	}

	public void BtnCancel() {
		this.Close();
	}
}
