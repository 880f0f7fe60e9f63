/*
 * Turns holding the mouse into a hug: while it is held, the body and limb sprites shrink toward a
 * set fraction of their size; on release the body is flung in a random direction with force
 * growing with hug length, and the sprites re-inflate. Once per held second it reports quest
 * progress. In the final hug quest it tints the bubble toward red and, after 10 held seconds, pops
 * the buddy and sets isDead, which blocks further hugs. Update, StartHugging, ReleaseHug and
 * InflateAndBounce share the hug timer and the hugging and releasing flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

public class HugBubbleBuddy : MonoBehaviour
{
    public Rigidbody2D body;
    public Transform bodySprite; 
    public Transform[] limbSprites; 
    public SpriteRenderer[] limbSpriteRender;
    public SpriteRenderer bubbleSprite;
    public float maxShrinkAmount = 0.4f; 
    public float hugDuration = 5f; 
    public float inflateSpeed = 2f; 
    public float flingForce = 10f; 
    public float randomFlingFactor = 3f; 
    public float finalHugDuration = 10f;

    /// <summary>
    /// Captured in Start; while hugging, every scale is lerped from these originals rather than
    /// from the current scale.
    /// </summary>
    private Vector3 originalBodyScale; 
    private Vector3[] originalLimbScales; 
    private bool isHugging = false; 
    private float hugTimer = 0f; 
    /// <summary>
    /// Accumulates hold time and rolls over each full second, so quest progress rises by one per
    /// second held.
    /// </summary>
    private float questProgressTimer = 0f; 
    private bool isReleasing = false;
    public bool isActiveTool = false;
    private float holdTimer = 0f;
    private Color poppedColor = Color.red;

    public FacialAnimationController facialAnimationController;

    public QuestManager questManager;
    [SerializeField] public GameObject explode;
    [SerializeField] private Transform explodeSpawnPoint;
    public RagdollExplosion ragDollExploder;
    public GameObject faceSprite;
    public VideoPlayer bloodVideo;
    public GameObject redTint;
    public GameObject eventSystem;
    public GameObject credits;
    public bool isDead = false;

    private bool isFinalHug = false;

    private Color originalColor;

    [SerializeField] private AudioSource aud;

    public AudioSource musicSource;

    public AudioSource sonicEXEMusic;

    void Start()
    {
        originalColor = Color.white;
        poppedColor = Color.red; 


        originalBodyScale = bodySprite.localScale;
        originalLimbScales = new Vector3[limbSprites.Length];
        for (int i = 0; i < limbSprites.Length; i++)
        {
            originalLimbScales[i] = limbSprites[i].localScale;
        }
    }

    void Update()
    {
        if (!isActiveTool) return;

        
        if (Input.GetMouseButton(0) && !isDead) 
        {
            holdTimer += Time.deltaTime;

            // While the sprites are still re-inflating, holding the button neither hugs nor
            // releases, so a new hug starts only after inflation ends.
            if (!isReleasing) 
            {
                StartHugging();
            }
        }
        else
        {
            holdTimer = 0f;
            if (isHugging)
            {
                ReleaseHug();
            }
        }

        
        if (isReleasing)
        {
            InflateAndBounce();
        }
    }

    void StartHugging()
    {
        isHugging = true;
        hugTimer += Time.deltaTime;
        questProgressTimer += Time.deltaTime;

        if (questProgressTimer >= 1f)
        {
            questProgressTimer = 0f;

            if (questManager.CurrentQuest?.questName == "Quest 4")
            {
                questManager.UpdateProgress(1);
                facialAnimationController.SetFaceExpression("hug");
            }

            if (questManager.CurrentQuest?.questName == "Quest 6")
            {
                questManager.UpdateProgress(1);

                
                // Divides by twice finalHugDuration, so with the default 10, 5 s held gives t =
                // 0.25 and the 10 s pop reaches 0.5.
                float t = Mathf.Clamp01(hugTimer / (finalHugDuration * 2f));
                Color currentColor = Color.Lerp(originalColor, poppedColor, t);

               

                facialAnimationController.SetEndGameFace();
                if (bubbleSprite != null)
                {
                    bubbleSprite.color = Color.Lerp(originalColor, poppedColor, t);
                }
                foreach (var limb in limbSpriteRender)
                {
                    if (limb != null)
                    {
                        limb.color = currentColor;
                    }
                }

                // The pop threshold is a fixed 10 seconds of hugTimer and is checked only on the
                // once-per-second tick.
                if (hugTimer >= 10f)
                {
                    Debug.Log("BUBBLE POPPING");
                    PopBubble();
                }
            }
        }

        
        // Lerp clamps its fraction, so shrinking stops at maxShrinkAmount once hugTimer reaches
        // hugDuration. Example: defaults 0.4 and 5 at 2.5 s give shrinkAmount 0.2 and a scale of
        // 0.9 times the original.
        float shrinkAmount = Mathf.Lerp(0f, maxShrinkAmount, hugTimer / hugDuration);

        
        bodySprite.localScale = Vector3.Lerp(originalBodyScale, originalBodyScale * (1f - shrinkAmount), hugTimer / hugDuration);

        
        for (int i = 0; i < limbSprites.Length; i++)
        {
            limbSprites[i].localScale = Vector3.Lerp(originalLimbScales[i], originalLimbScales[i] * (1f - shrinkAmount), hugTimer / hugDuration);
        }
    }

    void ReleaseHug()
    {
        // Letting go before the 10-second pop in the final hug quest zeroes that quest's progress
        // and restores white colours.
        if (questManager.CurrentQuest?.questName == "Quest 6" && hugTimer < 10f)
        {
            Debug.Log("Hug released early! Resetting quest progress.");
            questManager.ResetQuestProgress();
            ResetColors();
        }

        isHugging = false;
        isReleasing = true;

        // Calculate fling force based on how long the player hugged Bubble Buddy
        float currentFlingForce = Mathf.Lerp(0f, flingForce, hugTimer / hugDuration);

        // Reset hug timer for potential new hugs
        hugTimer = 0f;

        // Apply fling force to the base
        body.linearVelocity = Vector2.zero; // Reset velocity for a consistent bounce
        // Each axis is drawn independently and then normalised, so only the direction is random;
        // the strength is currentFlingForce, for example 10 after a full 5 s hug and 5 after 2.5
        // s.
        Vector2 randomDirection = new Vector2(
            Random.Range(-randomFlingFactor, randomFlingFactor),
            Random.Range(-randomFlingFactor, randomFlingFactor)
        ).normalized;

        body.AddForce(randomDirection * currentFlingForce, ForceMode2D.Impulse);
    }

    void InflateAndBounce()
    {
        // lerp the base and limbs back to original scale
        bodySprite.localScale = Vector3.Lerp(bodySprite.localScale, originalBodyScale, Time.deltaTime * inflateSpeed);
        for (int i = 0; i < limbSprites.Length; i++)
        {
            limbSprites[i].localScale = Vector3.Lerp(limbSprites[i].localScale, originalLimbScales[i], Time.deltaTime * inflateSpeed);
        }

        
        // Each frame closes a Time.deltaTime * inflateSpeed share of the gap, so the scale
        // approaches the original gradually; the 0.01 tolerance ends the release phase.
        if (Vector3.Distance(bodySprite.localScale, originalBodyScale) < 0.01f)
        {
            isReleasing = false;
        }
    }

    /// <summary>
    /// Resets the hug timer so the next hold starts from zero, and shows the finalHug expression.
    /// </summary>
    public void finalHug()
    {
        isFinalHug = true;
        hugTimer = 0;
        facialAnimationController.SetFaceExpression("finalHug");
    }

    /// <summary>
    /// Sets isDead first so Update stops starting hugs. It then spawns the explosion, breaks the
    /// ragdoll apart, hides the face, stops the music, starts the video one second in, shows the
    /// red tint and credits, and disables the event system so UI input stops.
    /// </summary>
    private void PopBubble()
    {
        isDead = true;
        Debug.Log("spawning explosion");
        Instantiate(explode, explodeSpawnPoint.position, Quaternion.identity);
        aud.Play();
        ragDollExploder.ExplodeRagdoll();
        faceSprite.SetActive(false);
        musicSource.Stop();
        bloodVideo.time = 1;
        bloodVideo.Play();
        redTint.SetActive(true);
        eventSystem.SetActive(false);
        credits.SetActive(true);
        StartCoroutine(PlaySonicMusic(5f));
    }

    /// <summary>
    /// Uses scaled time; PopBubble passes 5, so this track starts five seconds after the pop.
    /// </summary>
    private IEnumerator PlaySonicMusic(float delay)
    {
        yield return new WaitForSeconds(delay);
        sonicEXEMusic.Play();
    }

    /// <summary>
    /// Returns the bubble and every limb renderer to white, skipping empty slots.
    /// </summary>
    private void ResetColors()
    {
        if (bubbleSprite != null)
        {
            bubbleSprite.color = originalColor;
        }
        foreach (var limb in limbSpriteRender)
        {
            if (limb != null)
            {
                limb.color = originalColor;
            }
        }
    }
}
