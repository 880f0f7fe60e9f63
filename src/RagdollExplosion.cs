/*
 * Breaks a ragdoll apart on demand. Joints, rigidbodies and sprites under this object are gathered
 * at start. ExplodeRagdoll then removes or disables every joint, pushes each part away from
 * explosionPoint with force fading over explosionRadius, and after a delay fades the collected
 * sprites to transparent.
 */
using System.Collections.Generic;
using UnityEngine;

public class RagdollExplosion : MonoBehaviour
{
    public Vector2 explosionPoint;
    public float explosionForce = 500f;
    public float explosionRadius = 5f;
    public bool destroyJoints = true;
    public float fadeDuration = 2f;
    public float delayBeforeFade = 2f;

    private List<DistanceJoint2D> joints;
    private List<Rigidbody2D> bodyParts;
    public List<SpriteRenderer> sprites;

    void Start()
    {
        joints = new List<DistanceJoint2D>(GetComponentsInChildren<DistanceJoint2D>());
        bodyParts = new List<Rigidbody2D>(GetComponentsInChildren<Rigidbody2D>());
        // Replaces any sprites set in the inspector with every SpriteRenderer on this object and
        // its children.
        sprites = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>());
            

    }

    public void ExplodeRagdoll()
    {


        foreach (var joint in joints)
        {
            if (destroyJoints)
            {
                Destroy(joint);
            }
            else
            {
                joint.enabled = false; // disable joint
            }
        }

        foreach (var rb in bodyParts)
        {
            if (rb != null)
            {
                // calculate the direction and distance
                Vector2 explosionDirection = (rb.position - explosionPoint).normalized;
                float distance = Vector2.Distance(rb.position, explosionPoint);

                // scale explosion force based on distance, limit it by the explosion force
                float finalForce = Mathf.Lerp(explosionForce, 0, distance / explosionRadius);

                // Lerp clamps, so parts at or beyond explosionRadius get no push. Example: force
                // 500, radius 5, a part 2 units away gets 300. explosionPoint is compared against
                // world positions.
                rb.AddForce(explosionDirection * finalForce, ForceMode2D.Impulse);
            }
        }

        StartCoroutine(FadeOutSprites());
            
    }

    private System.Collections.IEnumerator FadeOutSprites()
    {
        yield return new WaitForSeconds(delayBeforeFade);

        float elapsedTime = 0f;
        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.deltaTime;
            // Alpha falls linearly; with the defaults it is 0.5 one second into the fade, three
            // seconds after the explosion.
            float alpha = Mathf.Lerp(1f, 0f, elapsedTime / fadeDuration);

            foreach (var sprite in sprites)
            {
                if (sprite != null)
                {
                    Color color = sprite.color;
                    color.a = alpha;
                    sprite.color = color;
                }
            }

            yield return null; // wait until next frame
        }
    }
}
