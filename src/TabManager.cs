using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tool at a time; the tool is the selected button's GameObject name, or "None" when no tab is
/// active.
/// </summary>
public class TabManager : MonoBehaviour
{

    [System.Serializable]
    public class TabData
    {
        public Button button;
        public Sprite defaultSprite;
        public Sprite selectedSprite;
    }

    [Header("Tab Settings")]
    public TabData[] tabs; // Tabs in assembly
    private TabData activeTab; // Currently selected tab

    [Header("Tool Controller")]
    public BubbleBuddyController bubbleBuddyController;

    private string selectedTool = "None"; // Default tool

    private void Start()
    {
        // Reset tabs to default
        foreach (TabData tab in tabs)
        {
            // All tabs start unselected; activeTab is null until the first click.
            ResetTab(tab);
        }
    }

    // Method to handle tab clicking
    public void OnTabClicked(Button clickedTab)
    {

        Debug.Log("BUTTON CLICKED");

        // If the clicked tab is already active, reset it and deselect
        if (activeTab != null && activeTab.button == clickedTab)
        {
            Debug.Log("Deselecting the active tab.");
            ResetTab(activeTab);
            activeTab = null; // no tabs active
            selectedTool = "None"; // Default tool

            if (bubbleBuddyController != null)
            {
                bubbleBuddyController.SetActiveTool(selectedTool);
            }

            Debug.Log("Selected Tool: " + selectedTool);
            return; // Exit the function
        }

        // reset the previously selected tab
        if (activeTab != null)
        {
            // Only the sprite is reset here; activeTab is replaced when SelectTab runs below.
            ResetTab(activeTab);
        }

        // Select the newly clicked tab
        foreach (TabData tab in tabs)
        {
            if (tab.button == clickedTab)
            {
                // SelectTab must run first so selectedTool already holds the new button's name
                // when it is sent.
                SelectTab(tab);

                if (bubbleBuddyController != null)
                {
                    bubbleBuddyController.SetActiveTool(selectedTool);
                }

                break;
            }
        }
    }

    // Method to select a specific tab
    private void SelectTab(TabData tab)
    {
        tab.button.GetComponent<Image>().sprite = tab.selectedSprite; // Change sprite to selected
        activeTab = tab; // Update the active tab reference
        // Renaming a tab button changes the tool string the controller receives.
        selectedTool = tab.button.name; // set name of button as selected tool

        Debug.Log("Selected Tool: " + selectedTool);
    }

    // Method to reset a specific tab
    private void ResetTab(TabData tab)
    {
        tab.button.GetComponent<Image>().sprite = tab.defaultSprite; // Reset to default sprite
    }
}
