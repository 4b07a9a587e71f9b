using UnityEngine;

/// <summary>
/// Sells the real-money packs through Unibill and tells the outcome in GenericWindow.
/// </summary>
public class BillingSystem : MonoBehaviour {

	public static BillingSystem instance;

	public Pack[] packs;
	public Sprite failedPurchase;

	[System.Serializable]
	public class Pack {
		public string id;
		public string name;
		public string description;
		public string currency;
		public int amount;
	}

	string confirmName;
	Sprite confirmSprite;

	void Awake(){
		instance = this;
	}

	public string getItemName(int n){
		return packs[n].name;
	}

	public string getItemDescription(int n){
		return packs[n].description;
	}

	/// <summary>
	/// What the window shows after a successful purchase.
	/// </summary>
	public void setConfirmWindow(string itemName, Sprite sprite){
		confirmName = itemName;
		confirmSprite = sprite;
	}

	/// <summary>
	/// A paid purchase credits the pack's currency and shows the confirm window; otherwise the
	/// window tells of the failure.
	/// </summary>
	public void buyStuff(int n){
		Pack pack = packs[n];
		Unibiller.initiatePurchase(pack.id, paid => {
			if(paid){
				Unibiller.CreditBalance(pack.currency, pack.amount);
				GenericWindow.instance.setWindow(confirmName, confirmSprite);
			}else{
				GenericWindow.instance.setWindow("The purchase could not be completed", failedPurchase);
			}
			GenericWindow.instance.showWindow();
		});
	}
}
