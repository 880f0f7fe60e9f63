/*
 * Holds the player's cash as an integer and rewrites the coin label as a dollar sign plus the
 * amount every frame.
 */
using UnityEngine;
using TMPro;

public class PlayerStats : MonoBehaviour
{
    public int money;

    [SerializeField] public TMP_Text coins;

    void Update()
    {
        updateCash();
    }
    public void AddMoney(int amount)
    {
        money += amount;
    }

    public void RemoveMoney(int amount)
    {
        money -= amount;
    }

    public int GetMoney()
    {
        return money;
    }

    public void updateCash()
    {
        coins.text = "$" + money;
    }
}
