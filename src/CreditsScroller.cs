using UnityEngine;

/// <summary>
/// Scrolls a UI element upward at scrollSpeed units per second and then stops its own updates.
/// </summary>
public class CreditsScroller : MonoBehaviour
{
    public float scrollSpeed = 50f;
    private RectTransform rectTransform;
    private float startY;
    private float screenHeight;

    void Start()
    {
        // Get the RectTransform component and the screen height
        rectTransform = GetComponent<RectTransform>();
        startY = rectTransform.anchoredPosition.y;
        Canvas canvas = GetComponentInParent<Canvas>();
        // 500 extra units are added to the canvas height so the element fully clears the top
        // before scrolling stops.
        screenHeight = canvas.pixelRect.height + 500f;
    }

    void Update()
    {
        // Move the UI element up
        rectTransform.anchoredPosition += Vector2.up * scrollSpeed * Time.deltaTime;

        // Check if the element has moved off the screen
        if (rectTransform.anchoredPosition.y > startY + screenHeight + rectTransform.sizeDelta.y)
        {
            // Disable the script
            this.enabled = false;
        }
    }
}
