/*
 * Holds UI references for one shop slot and whether it shows sold out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemSlot : MonoBehaviour
{

    public Button button;
    public Image image;
    public Image CoinsImg;
    public Image MomPointsImg;
    public Text price;
    public bool soldOut = false;
}
