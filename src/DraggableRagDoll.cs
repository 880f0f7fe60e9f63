/*
 * Lets the player grab a Rigidbody2D under the cursor while this tool is active and pull it by
 * setting its velocity toward the mouse every frame. On release the body's speed decides whether
 * the drag counts as a throw, which plays a sound and advances the throwing quest. The buddy
 * controller reads isDragging to pause its airborne timer.
 */
using UnityEngine;

public class DraggableRagDoll : MonoBehaviour
{
    private Rigidbody2D selectedRigidbody;
    private Vector3 offset;
    private Camera mainCamera;
    public float dragForce = 500f;
    public bool isDragging = false; 
    public float throwThreshold = 5f; // the velocity required to determine what valid throw is

    public bool isActiveTool;
    public QuestManager questManager;
    [SerializeField] private AudioSource aud;

    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        if (isActiveTool)
        {
            if (Input.GetMouseButtonDown(0))
            {
                StartDragging();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                StopDragging();
            }

            if (isDragging && selectedRigidbody != null)
            {
                DragObject();
            }
        }
    }

    void StartDragging()
    {
        Vector3 mousePosition = GetMouseWorldPosition();
        RaycastHit2D hit = Physics2D.Raycast(mousePosition, Vector2.zero);

        if (hit.collider != null)
        {
            selectedRigidbody = hit.collider.GetComponent<Rigidbody2D>();

            if (selectedRigidbody != null)
            {
                // The offset keeps the grabbed point under the cursor instead of snapping the
                // body's origin to it.
                offset = selectedRigidbody.transform.position - mousePosition;
                isDragging = true;
            }
        }
    }

    void DragObject()
    {
        // Velocity is proportional to the remaining gap, so the body slows as it nears the cursor.
        // Example: 0.1 units away, dragForce 500, fixedDeltaTime 0.02 gives 1 unit per second.
        Vector2 dragVelocity = (GetMouseWorldPosition() + offset - selectedRigidbody.transform.position) * dragForce;
        selectedRigidbody.linearVelocity = dragVelocity * Time.fixedDeltaTime;
    }

    void StopDragging()
    {
        if (selectedRigidbody != null)
        {
            // Check if dragged object release speed is over the threshold
            if (selectedRigidbody.linearVelocity.magnitude >= throwThreshold)
            {
                Debug.Log("Valid throw detected!");
                aud.Play();
                
                if (questManager.CurrentQuest?.questName == "Quest 2")
                {
                    questManager.UpdateProgress(1);
                }
            }
            else
            {
                Debug.Log("Drag ended, but it wasn't a valid throw.");
            }
        }

        // Cleared even when nothing was grabbed, so releasing over empty space still ends any
        // drag.
        isDragging = false;
        selectedRigidbody = null;
    }

    Vector3 GetMouseWorldPosition()
    {
        Vector3 mousePosition = Input.mousePosition;
        // Using the camera's distance as depth puts the point on the z = 0 plane when the camera
        // sits at negative z.
        mousePosition.z = Mathf.Abs(mainCamera.transform.position.z);
        return mainCamera.ScreenToWorldPoint(mousePosition);
    }
}
