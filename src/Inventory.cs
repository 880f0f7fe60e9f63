/*
 * Keeps one tab selected among the InventoryButton children of a container, and reveals the
 * matching child when a shop item is bought.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    [SerializeField]
    private Transform inventoryContainer;

    [SerializeField]
    private ShopItemSO[] shopItemSOs;

    private InventoryButton selectedTab;

    void Start()
    {
        InitializeTabs();
    }

    private void InitializeTabs()
    {
        foreach (Transform child in inventoryContainer)
        {
            InventoryButton tabButton = child.GetComponent<InventoryButton>();
            if (tabButton != null)
            {
                tabButton.Initialize(this);
            }
        }
    }

    public void AddPurchasedItem(ShopItemSO purchasedItem)
    {
        string desiredName = purchasedItem.name;

        foreach (Transform child in inventoryContainer)
        {
            // Matches on the asset name of the ShopItemSO, not its title. Only the first match is
            // shown, and an item with no match changes nothing.
            if (child.name == desiredName)
            {
                child.gameObject.SetActive(true);
                return;
            }
        }
    }

    public void SelectTab(InventoryButton tab)
    {
        // Clicking the tab that is already selected skips deselection, so that tab stays selected.
        if (selectedTab != null && selectedTab != tab)
        {
            selectedTab.DeselectTab();
        }

        // Update the selected tab
        selectedTab = tab;
        selectedTab.SelectTab();
    }
}
