/*
 * UI component for one shop slot. ShopUI fills it from the ShopItemSO at the same index and sets
 * hasPurchased.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopItem : MonoBehaviour
{
    [SerializeField]
    public TMP_Text title;

    [SerializeField]
    public TMP_Text desc;

    [SerializeField]
    public TMP_Text cost;

    [SerializeField]
    public Image icon;

    [SerializeField]
    public Image tabIcon;

    [SerializeField]
    public Image tabIconPressed;

    public bool hasPurchased = false;
}
