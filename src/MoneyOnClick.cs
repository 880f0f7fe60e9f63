/*
 * Rewards a click on this object's collider with money, a shop affordability recheck, a sound,
 * progress on the introductory quest and a random impulse jostle of the given body.
 */
using UnityEngine;

public class MoneyOnClick : MonoBehaviour
{
    public PlayerStats playerStats;
    public ShopUI shop;
    public int moneyRewardAmount = 1;
    public float jostleForce = 1f;
    public QuestManager questManager;
    public Rigidbody2D body;
    [SerializeField] private AudioSource aud;

    void OnMouseDown()
    {
        if (playerStats != null)
        {
            playerStats.AddMoney(moneyRewardAmount);
			shop.checkPlayerCanBuy();
            Debug.Log($"Added {moneyRewardAmount} to player's cash.");
        }
        else
        {
            Debug.Log("Player Stats Not Found.");
        }
        aud.Play();
        // Counts only while the introductory quest, matched by exact name, is the current one.
        if (questManager.CurrentQuest?.questName == "Introduce yourself!")
        {
            questManager.UpdateProgress(1);
        }

        if (body != null)
        {
            ApplyJostleToRigidbody();
        }
    }

    void ApplyJostleToRigidbody()
    {
        // generates random force from the jostle force value
        Vector2 randomJostle = new Vector2(
            Random.Range(-jostleForce, jostleForce),
            Random.Range(-jostleForce, jostleForce)
        );

        // Each axis is uniform within plus or minus jostleForce, so with the default 1 the impulse
        // is at most about 1.41, on a diagonal.
        body.AddForce(randomJostle, ForceMode2D.Impulse);
    }
}
