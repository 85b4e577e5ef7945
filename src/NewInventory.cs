/*
 * Shared item list asset; null entries mark empty slots, and refreshItem reads indices 0–20.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "New Inventory", menuName = "Item/Inventory")]
public class NewInventory : ScriptableObject
{
    public List<Item> itemList = new List<Item>();
}
