/*
 * Drives the confirmation dialog for billing items and the daily rewarded ad. Confirming either
 * hands the item to BillingSystem or plays an ad. Ad results come back through
 * AdsManager.addCheckedOut, which waitForAd polls, and the saved daily-coins flag decides whether
 * the ad buttons can be pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopReal : MonoBehaviour {

	public GameObject ConfirmPanel;
	public Image confirmImage;
	public Text description;
	public Sprite failedPurchase;
	public Button[] adsButtons;
	private int selectedItemNum;
	private bool adSupported;

	// Use this for initialization
	void Start () {

		if (ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd == true) 
		{
			for (int i = 0; i < adsButtons.Length; i++)
			{
				adsButtons[i].interactable = true;
			}
		}
		else 
		{
			for (int i = 0; i < adsButtons.Length; i++)
			{
				adsButtons[i].interactable = false;
			}
		}
			
	}
	
	public void buyItem(int itemNum){
		// setAdSupported must run after buyItem, because this line clears the flag it sets.
		adSupported = false;
		selectedItemNum = itemNum;
		description.text = BillingSystem.instance.getItemDescription (itemNum);
		ConfirmPanel.SetActive (true);
	}

	/// <summary>
	/// Reads selectedItemNum, so buyItem has to run first.
	/// </summary>
	public void setConfirmImg(Sprite img){
		confirmImage.sprite = img;
		confirmImage.SetNativeSize ();

		BillingSystem.instance.setConfirmWindow (BillingSystem.instance.getItemName(selectedItemNum), img);
	}

	public void setAdSupported(){
		adSupported = true;
		description.text = "Add 1000 Coins!\n\nGet this free once a day watching an ad";
	}

	public void confirmBuyItem(){
		if (adSupported == false) 
		{
			BillingSystem.instance.buyStuff (selectedItemNum);
		} 
		else
		{
			AdsManager.instance.ShowAd("rewardedVideoZone");
			StartCoroutine (waitForAd ());
		}
			ConfirmPanel.SetActive (false);


	}

	public void cancelItem(){
		ConfirmPanel.SetActive (false);
	}

	public void RunAd()
	{
		AdsManager.instance.ShowAd("rewardedVideoZone");
		StartCoroutine (waitForAd ());
	}
		

	IEnumerator waitForAd()
	{
		// Checks once per frame; 0 means the ad has no result yet.
		while (AdsManager.instance.addCheckedOut == 0)
		{
			yield return null;
		}

		// Results 1 and 2 both grant 1000 coins and use up the day's free ad. Result 3 shows an
		// error and leaves the ad available.
		if (AdsManager.instance.addCheckedOut == 1) 
		{
			for (int i = 0; i < adsButtons.Length; i++) {
				adsButtons [i].interactable = false;
			}
			ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd = false;
			Unibiller.CreditBalance ("Coins", 1000);
		}

		if (AdsManager.instance.addCheckedOut == 2) 
		{
			for (int i = 0; i < adsButtons.Length; i++) {
				adsButtons [i].interactable = false;
			}
			ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd = false;
			Unibiller.CreditBalance ("Coins", 1000);
		}

		if (AdsManager.instance.addCheckedOut == 3) 
		{
			GenericWindow.instance.setWindow ("An error has ocurred while showing the ad, try again later", failedPurchase);
			GenericWindow.instance.showWindow ();
		}

		// Reset so the next ad starts in the waiting state. Progress is saved whatever the result.
		AdsManager.instance.addCheckedOut = 0;

		ProgressController.instance.save (ProgressController.instance.currentGeneralProgress);

	}

}
