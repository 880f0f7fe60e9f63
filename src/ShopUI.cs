/*
 * Runs the shop modal. Start copies each ShopItemSO into the ShopItem at the same index, then
 * enables only the buttons the player can afford and hasn't bought. A purchase deducts money,
 * turns the slot green, marks it purchased, reveals the item in an Inventory found in the scene,
 * and rechecks affordability. The arrays are paired by index, so shopItems must be at least as
 * long as shopItemSOs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
    
    [SerializeField] private Button ShopButton;
    [SerializeField] private GameObject ShopModal;
    public PlayerStats playerStats;

    public ShopItemSO[] shopItemSOs;
    public ShopItem[] shopItems;
    public Inventory inventory;

    public void toggleShop()
    {
        // Because this reads activeInHierarchy, a modal hidden by an inactive parent counts as
        // closed and gets activated.
        ShopModal.SetActive(!ShopModal.activeInHierarchy);
        
    }
    public void Start()
    {
        setItems();
        checkPlayerCanBuy();
    }

    public void checkPlayerCanBuy()
    {
        for (int i = 0; i < shopItemSOs.Length; i++)
        {
            // A purchased slot stays disabled whatever the player's money.
            if(shopItems[i].hasPurchased)
            {
                shopItems[i].GetComponent<Button>().interactable = false;
                // can only get every item at max 1 time
                continue;
            }
            if (playerStats.money >= shopItemSOs[i].cost)
            {
                shopItems[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                shopItems[i].GetComponent<Button>().interactable = false;
            }
        }
    }
    /// <summary>
    /// btnNo is the slot index. With 50 money and a cost of 30 the purchase goes through and leaves
    /// 20, while a cost of 60 does nothing.
    /// </summary>
    public void PurchaseItem(int btnNo)
    {
        if(shopItems[btnNo].hasPurchased)
        {
            Debug.Log("u already got this one!");
            return; //stop -> have alr
        }

        if (playerStats.money >= shopItemSOs[btnNo].cost && 
            playerStats.money - shopItemSOs[btnNo].cost >= 0)
        {
            playerStats.RemoveMoney(shopItemSOs[btnNo].cost);

            // set the button's item as purchased (green)
            shopItems[btnNo].GetComponent<Image>().color = Color.green;
            shopItems[btnNo].hasPurchased = true; // irrc this is just to see if it was bought

            // add to inventory too:
            Inventory inventory = FindAnyObjectByType<Inventory>();
            if (inventory != null)
            {
                inventory.AddPurchasedItem(shopItemSOs[btnNo]);
            }
            else
            {
                Debug.LogError("Inventory instance not found!");
            }

            // recheck if still can buy
            checkPlayerCanBuy();
        }
    }
    public void setItems()
    {
        for (int i = 0; i < shopItemSOs.Length; i++)
        {
            shopItems[i].title.text = shopItemSOs[i].title;
            shopItems[i].desc.text = shopItemSOs[i].description;
            // A cost of 30 is shown as "30 BubbleBux".
            shopItems[i].cost.text = shopItemSOs[i].cost.ToString() + " BubbleBux";
            shopItems[i].icon.sprite = shopItemSOs[i].icon;
        }
    }
}
