/*
 * Editor-created data asset that pairs a tab title with its icon.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "InventoryTabSO", menuName = "Scriptable Objects/InventoryTabSO")]
public class InventoryTabSO : ScriptableObject
{
    public string title;
    public Sprite icon;
}
