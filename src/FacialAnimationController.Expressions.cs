using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Drives one face sprite; a blink always ends on the default face, overwriting whatever expression
/// was showing.
/// </summary>
public partial class FacialAnimationController : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer faceRenderer;

    [SerializeField]
    private Sprite defaultFace;

    [SerializeField]
    private Sprite blinkFace;

    [SerializeField]
    private Sprite shockFace;

    [SerializeField]
    private Sprite sideFace;

    [SerializeField]
    private Sprite giggleFace;

    [SerializeField]
    private Sprite dizzyFace;

    [SerializeField]
    private Sprite boredFace;

    [SerializeField]
    private Sprite hugFace;

    [SerializeField]
    private Sprite wowFace;

    [SerializeField]
    private Sprite endFace;

    // blinking
    private float blinkInterval = 5f;
    /// <summary>
    /// Blinks fire every 5 s, the first one 5 s after Start, and each lasts 0.1 s.
    /// </summary>
    private float blinkDuration = 0.1f;
    private bool isBlinking = false;

    // inactive face
    private float inactivityTimer = 0f;
    /// <summary>
    /// Seconds since the last SetFaceExpression call, not since player input, before a bored or
    /// side face appears.
    /// </summary>
    private float inactivityThreshold = 10f;
    private bool isInactive = false;

    void Update()
    {
        // Track inactivity
        inactivityTimer += Time.deltaTime;
        // isInactive makes this fire once per idle stretch; only SetFaceExpression clears it.
        if (inactivityTimer >= inactivityThreshold && !isInactive)
        {
            isInactive = true;
            TriggerInactivityFace();
        }
    }

    // Set face based on expression
    public void SetFaceExpression(string expression)
    {
        // Reset inactivity timer
        inactivityTimer = 0f;
        isInactive = false;

        // If blinking, ignore expression changes
        if (isBlinking)
        {
            // The timer was already reset above, so a call during a blink still counts as activity
            // even though the sprite stays.
            return;
        }

        // Update face sprite based on the event
        switch (expression.ToLower())
        {
            // Matched after ToLower, so "Default" or "DEFAULT" also land here.
            case "default":
                faceRenderer.sprite = defaultFace;
                break;

            case "shock":
                faceRenderer.sprite = shockFace;
                break;

            case "side":
                faceRenderer.sprite = sideFace;
                break;

            case "tickle":
                faceRenderer.sprite = giggleFace;
                break;

            case "dizzy":
                faceRenderer.sprite = dizzyFace;
                break;

            case "wow":
                faceRenderer.sprite = wowFace;
                break;

            case "hug":
                faceRenderer.sprite = hugFace;
                break;

            default:
                SetDictionaryExpression(expression);
                break;
        }
    }

    // Starts a blink unless one is already running
    void Blink()
    {
        if (isBlinking)
        {
            return;
        }

        StartCoroutine(BlinkCoroutine());
    }

    // Coroutine to manage the blink effect
    IEnumerator BlinkCoroutine()
    {
        isBlinking = true;

        // Switch to the blink face
        faceRenderer.sprite = blinkFace;

        // Wait for the blink duration
        yield return new WaitForSeconds(blinkDuration);

        // Return to the default face
        isBlinking = false;
        faceRenderer.sprite = defaultFace;
    }

    // Trigger a random inactivity face
    void TriggerInactivityFace()
    {
        // The integer Range excludes the upper bound, so this is 0 or 1, an even pick.
        Sprite randomFace = Random.Range(0, 2) == 0 ? boredFace : sideFace;
        faceRenderer.sprite = randomFace;
    }

    public void SetEndGameFace()
    {
        // Stop blinking
        CancelInvoke("Blink");
        // Also stops a blink in progress, which would otherwise put the default face back over the
        // end face.
        StopAllCoroutines(); // makes sure no other animations happen

        // Set face to the end face and hold it
        faceRenderer.sprite = endFace;
    }
}
