/*
 * Switches among four shop sub-panels by hiding all of them and then showing one, so one is
 * visible after each Enter call. Awake publishes the component as a static instance.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public static Shop instance;
	public GameObject ShopPanel;
	public GameObject MainShopPanel;
	public GameObject UpgradeShopPanel;
	public GameObject BosstersShopPanel;
	public GameObject PacksShopPanel;


	// Use this for initialization
	void Awake () {
		instance = this;

	}


	//Panel selectors
	private void hideAllPanels(){

		MainShopPanel.SetActive(false);
		UpgradeShopPanel.SetActive(false);
		BosstersShopPanel.SetActive(false);
		PacksShopPanel.SetActive(false);

	}

	public void EnterMainShopPanel()
	{
		hideAllPanels ();
		MainShopPanel.SetActive(true);
	}

	public void EnterUpdateShop()
	{
		hideAllPanels();
		UpgradeShopPanel.SetActive(true);
	}

	public void EnterBoostersShop()
	{
		hideAllPanels();
		BosstersShopPanel.SetActive(true);
	}

	public void EnterPacksShop()
	{
		hideAllPanels();
		PacksShopPanel.SetActive(true);
	}

	public void BackButton()
	{
		hideAllPanels();
		MainShopPanel.SetActive(true);
		// Main is shown again before the whole shop closes, so the shop reopens on its main panel.
		ShopPanel.SetActive(false);
	}
}
