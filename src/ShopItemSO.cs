/*
 * Editor-created data asset for one shop item. ShopUI shows its fields and charges its cost.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShopItemSO", menuName = "Scriptable Objects/ShopItemSO")]
public class ShopItemSO : ScriptableObject
{
    public string title;
    public string description;
    public int cost;
    public Sprite icon;
    public Sprite tabIcon;
    public Sprite tabIconPressed;

}
