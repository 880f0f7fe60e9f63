/*
 * Handles one inventory tab. It passes clicks to its Inventory, swaps between a normal and a
 * pressed icon as it is selected, and shows a tooltip while hovered.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class InventoryButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private TMP_Text tooltipText; //name of the variable

    [SerializeField]
    private GameObject tooltip; //name of the actual element

    private bool isSelected;
    private Inventory inventoryManager;
    [SerializeField]
    private Image tabIcon;

    [SerializeField]
    private Image tabIconPressed;

    // Initializes the tabs,need to be called by Inventory ;)
    public void Initialize(Inventory manager)
    {
        // OnTabClicked needs this reference. Inventory.Start sets it only for buttons that are
        // direct children of its container.
        inventoryManager = manager;
    }

    // When the tab is clicked
    public void OnTabClicked()
    {
        inventoryManager.SelectTab(this);
    }

    // Tab selection logic
    public void SelectTab()
    {
        isSelected = true;
        UpdateTabIcon();
    }

    public void DeselectTab()
    {
        isSelected = false;
        UpdateTabIcon();
    }

    // Update tab icon
    private void UpdateTabIcon()
    {
        // Both images must be assigned, or selection changes the flag but not the visuals. When
        // both are set, exactly one of them is visible.
        if (tabIcon != null && tabIconPressed != null)
        {
            tabIcon.gameObject.SetActive(!isSelected);
            tabIconPressed.gameObject.SetActive(isSelected);
        }
    }

    // Tooltip logic
    public void ShowTooltip()
    {
        if (tooltip != null)
        {
            tooltip.SetActive(true);
        }
    }

    public void HideTooltip()
    {
        if (tooltip != null)
        {
            tooltip.SetActive(false);
        }
    }

    // Tooltip logic for hovering
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering does the same as ShowTooltip and HideTooltip, and a missing tooltip is skipped.
        if (tooltip != null)
        {
            tooltip.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (tooltip != null)
        {
            tooltip.SetActive(false);
        }
    }
}
