/*
 * Runs the buddy's per-frame state: a two-leg ground check that hands control to the stand
 * behaviour after a spell off the ground, a dizzy spell started by high speed or hard impacts, and
 * a confetti jump when the buddy is clicked. SetActiveTool decides which of the tickle, grab, hug
 * and confetti tools respond to input by clearing every tool flag and then setting one. The drag
 * tool's isDragging flag feeds back into the ground check. Quest progress for the confetti quest
 * is reported to the quest manager by exact quest name.
 */
using UnityEngine;

public class BubbleBuddyController : MonoBehaviour
{
    public TickleBubbleBuddy tickleTool;
    public DraggableRagDoll dragTool;
    public HugBubbleBuddy hugTool;
    public FacialAnimationController facialAnimationController;
    public BubbleBuddyJump bubbleBuddyJump;
    public QuestManager questManager;

    [Header("Ground Check Settings")]
    public Transform leftLeg;
    public Transform rightLeg;
    public LayerMask groundLayer;
    /// <summary>
    /// Recomputed at the start of every Update from the leg overlap circles, so writes from
    /// JumpForJoy or a collision only last until the next check.
    /// </summary>
    public bool isGrounded;
    public float groundCheckRadius = 0.1f;
    public float standDelay = 3f;
    /// <summary>
    /// Remembers whether the stand behaviour is on, so it is switched on and off once per
    /// transition instead of every frame.
    /// </summary>
    private bool standBehaviourTriggered = false;
    public RagdollStandBehaviour ragdollStandBehaviour;
    /// <summary>
    /// Seconds spent off the ground while not being dragged; reset to zero as soon as both legs
    /// touch ground.
    /// </summary>
    private float timeNotGrounded = 0f;

    [Header("Tool Settings")]
    [SerializeField] private string currentTool = "None";
    [Tooltip("Change active tool")]
    [SerializeField] private string toolToActivate = "None";
    public bool jumpToolIsActive = false;

    [Header("Jump Settings")]
    public Rigidbody2D body;
    public Rigidbody2D[] legs;
    public float jumpForce = 5f;
    public float legForce = 2f;
    [Header("Speed Settings")]
    public float dizzySpeedThreshold = 15f;
    public float dizzyDuration = 3f;

    /// <summary>
    /// True from TriggerDizzyState until the dizzy coroutine ends; blocks re-triggering and
    /// suppresses the shock face while dragging.
    /// </summary>
    private bool isDizzy = false;
    private Coroutine dizzyCoroutine;
    
    void Update() 
    {
        CheckGroundedLogic();

        // Example: with the default threshold of 15, a body speed of 16 units per second starts a
        // dizzy spell lasting dizzyDuration seconds.
        if (body.linearVelocity.magnitude > dizzySpeedThreshold && !isDizzy)
        {
            TriggerDizzyState();
        }

        if (Input.GetMouseButtonDown(0)){
            if (jumpToolIsActive)
            {
                //the jump tool being active should let users
                //click on bubble to have him jump
                //from confetti

                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // A zero-direction raycast returns the collider at the cursor point itself, so the
                // jump fires only when a part with a Rigidbody2D is clicked.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePosition.x, mousePosition.y), Vector2.zero);
                if (hit.collider != null && hit.collider.GetComponent<Rigidbody2D>() != null)
                {
                    facialAnimationController.SetFaceExpression("wow");
                    JumpForJoy();
                    // The name must match the string QuestManager creates exactly; once every
                    // quest is done CurrentQuest is null, the comparison is false and nothing is
                    // reported.
                    if(questManager.CurrentQuest?.questName == "Quest 5")
                    {
                        questManager.UpdateProgress(1);
                    }
                }       
            }
        }
    }

    private void CheckGroundedLogic()
    {
        bool isLeftLegGrounded = Physics2D.OverlapCircle(leftLeg.position, groundCheckRadius, groundLayer);
        bool isRightLegGrounded = Physics2D.OverlapCircle(rightLeg.position, groundCheckRadius, groundLayer);

        // Both legs must overlap the ground layer; one leg down still counts as airborne.
        isGrounded = isLeftLegGrounded && isRightLegGrounded;

        if (isGrounded)
        {
            timeNotGrounded = 0f;

            if (standBehaviourTriggered)
            {
                ActivateStandBehaviour(false);
            }
        }
        else
        {
            // Dragging pauses the airborne timer without resetting it. Example: 2 s airborne, 1 s
            // dragged, then 1 s more airborne turns standing on at the default 3 s delay.
            if (!dragTool.isDragging)
            {
                timeNotGrounded += Time.deltaTime;
                if (!standBehaviourTriggered && timeNotGrounded >= standDelay)
                {
                    ActivateStandBehaviour(true);
                }
            }
            else if (!isGrounded && dragTool.isDragging && !isDizzy)
            {
                facialAnimationController.SetFaceExpression("shock");
            }       
        }
    }

    private void ActivateStandBehaviour(bool active)
    {
        ragdollStandBehaviour.SetActive(active);
        standBehaviourTriggered = active;
    }

    /// <summary>
    /// The name must match a case exactly, including letter case.
    /// </summary>
    public void SetActiveTool(string toolName)
    {
        Debug.Log("Received toolName: " + toolName); 

        
        // Every flag is cleared first so at most one tool is active; an unknown name leaves all
        // tools off and currentTool set to None.
        tickleTool.isActiveTool = false;
        dragTool.isActiveTool = false;
        hugTool.isActiveTool = false;
        jumpToolIsActive = false;

        
        switch (toolName)
        {
            case "Feather":
                tickleTool.isActiveTool = true;
                currentTool = "Feather";
                break;
            case "Grab":
                dragTool.isActiveTool = true;
                currentTool = "Grab";
                break;
            case "Hug":
                hugTool.isActiveTool = true;
                currentTool = "Hug";
                break;
            case "Confetti":
                jumpToolIsActive = true;
                currentTool = "Confetti";
                break;
            default:
                Debug.LogWarning("Tool " + toolName + " not found!");
                currentTool = "None";
                return;
        }
    }

    public void JumpForJoy()
    {
        // Requires both legs on the ground layer as of the last Update, so repeated clicks in the
        // air do nothing.
        if (isGrounded)
        {
            body.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            // Each leg gets its own impulse alongside the body's so the whole ragdoll lifts
            // together.
            foreach (var leg in legs)
            {
                leg.AddForce(Vector2.up * legForce, ForceMode2D.Impulse);
            }
            bubbleBuddyJump.PlayParticleEffect();
            Debug.Log("Bubble Buddy jumps for joy!");
            isGrounded = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }

        // relativeVelocity is the closing speed of the two colliders, so a hard landing can start
        // the dizzy spell even when the body's own speed checked in Update is below the threshold.
        if (collision.relativeVelocity.magnitude > dizzySpeedThreshold)
        {
            TriggerDizzyState();
        }
    }

    /// <summary>
    /// Editor-only: draws the two ground-check circles when the object is selected, red for the
    /// left leg and blue for the right, sized by groundCheckRadius.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (leftLeg != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(leftLeg.position, groundCheckRadius);
        }

        if (rightLeg != null)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(rightLeg.position, groundCheckRadius);
        }
    }

    private void SetDizzyState(bool dizzy)
    {
        isDizzy = dizzy;

        if (dizzy)
        {
            Debug.Log("Bubble Buddy is dizzy!");
            facialAnimationController.SetFaceExpression("dizzy");
        }
        else
        {
            Debug.Log("Bubble Buddy recovers from dizziness!");
            facialAnimationController.SetFaceExpression("default");
        }
    }

    /// <summary>
    /// Waits dizzyDuration seconds of scaled time, then clears isDizzy and restores the default
    /// face; with the default 3 the spell lasts 3 seconds.
    /// </summary>
    private System.Collections.IEnumerator DizzyStateCoroutine()
    {
        facialAnimationController.SetFaceExpression("dizzy");
        yield return new WaitForSeconds(dizzyDuration);
        isDizzy = false;
        facialAnimationController.SetFaceExpression("default");
        Debug.Log("Bubble Buddy recovers from dizziness!");
    }

    /// <summary>
    /// Triggers during a spell do nothing because of the isDizzy guard; any stored coroutine is
    /// stopped before a new one starts.
    /// </summary>
    private void TriggerDizzyState()
    {
        if (!isDizzy)
        {
            Debug.Log("Bubble Buddy is dizzy!");
            isDizzy = true;

            if (dizzyCoroutine != null)
            {
                StopCoroutine(dizzyCoroutine);
            }

            dizzyCoroutine = StartCoroutine(DizzyStateCoroutine());
        }
    }
}
