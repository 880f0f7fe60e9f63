/*
 * Spawns a confetti particle effect at a set point that cleans itself up, and can apply upward
 * impulses to a body and its legs.
 */
using UnityEngine;

public class BubbleBuddyJump : MonoBehaviour
{
    public Rigidbody2D body;
    public Rigidbody2D[] legs;
    public float jumpForce = 5f; 
    public float legForce = 2f; 
    private bool isGrounded = true;
    [SerializeField] public GameObject confetti;
    [SerializeField] private Transform confettiSpawnPoint;
    private bool hasPlayed = false;
    void Update()
    {

    }

    

    public void PlayParticleEffect()
    {
        
        var spawnedObject = Instantiate(confetti, confettiSpawnPoint.position, Quaternion.identity);
        Debug.Log("Instantiated confetti");
        var particleSystem = spawnedObject.GetComponent<ParticleSystem>();
        

        
        // The copy lives for the system's duration plus the longest particle start lifetime so the
        // last particles can finish; for example a 1 s duration and 2 s lifetime destroy it after
        // 3 s.
        Destroy(spawnedObject, (particleSystem.main.duration + particleSystem.main.startLifetime.constantMax));
    }

    public void JumpForJoy()
    {
        Debug.Log("jumped for joy");
        // No ground check is made here; Impulse applies the force at once, with the velocity
        // change divided by the body's mass.
        body.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
        foreach (var leg in legs)
        {
            leg.AddForce(Vector2.up * legForce, ForceMode2D.Impulse);
        }


        isGrounded = false; 
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }
    }
}
