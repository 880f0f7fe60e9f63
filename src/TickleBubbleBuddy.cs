/*
 * Tickles the buddy while it is the active tool. A left click on any collider that carries a
 * Rigidbody2D starts a coroutine that jolts every child body, shows the tickle face and may
 * advance a quest. Only one tickle runs at a time.
 */
using System.Collections;
using UnityEngine;

public class TickleBubbleBuddy : MonoBehaviour
{
    private Rigidbody2D[] bubbleBodies;
    private bool isTickling = false;

    public bool isActiveTool = false;

    public FacialAnimationController facialAnimationController;

    public float tickleForce = 2f;
    public int tickleCount = 10;
    public float tickleInterval = 0.05f;

    public QuestManager questManager;

    [SerializeField] private AudioSource aud;
    void Start()
    {
        bubbleBodies = GetComponentsInChildren<Rigidbody2D>();
    }

    void Update()
    {
        if (isActiveTool && Input.GetMouseButtonDown(0)) // Raycast to detect clicks
        {
            Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A raycast with a zero direction returns the collider under the click point.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(clickPosition.x, clickPosition.y), Vector2.zero);

            if (hit.collider != null && hit.collider.GetComponent<Rigidbody2D>() != null && !isTickling)
            {
                StartCoroutine(TickleEffect());
            }
        }
    }

    IEnumerator TickleEffect()
    {
        isTickling = true;
        aud.Play();

        // With the defaults this makes 10 rounds 0.05 s apart, about half a second. Each body gets
        // an impulse of length tickleForce in a random direction.
        for (int i = 0; i < tickleCount; i++)
        {
            foreach (Rigidbody2D body in bubbleBodies)
            {
                Vector2 randomForce = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * tickleForce;
                body.AddForce(randomForce, ForceMode2D.Impulse); // Apply wiggle force

                facialAnimationController.SetFaceExpression("tickle");
            }
            yield return new WaitForSeconds(tickleInterval);
        }
        // Adds one progress step per finished tickle only while the current quest is named "Quest
        // 3"; a null quest skips this.
        if(questManager.CurrentQuest?.questName == "Quest 3")
            questManager.UpdateProgress(1);
        
        isTickling = false;
    }
    
}
