/*
 * Item definition asset holding display data, a stack count, allowed actions, stat bonuses and a
 * quick-use mark of "NULL", "Q" or "2".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Item", menuName = "Item/Item")]
public class Item : ScriptableObject
{
    public string itemName;
    public Sprite itemImage;
    public int itemCount;
    [TextArea]
    public string itemInfo;
    public bool canCount;
    public bool canEquip;
    public bool canUse;
    public string type;

    public int attackPower;
    public int defence;
    public int Health;

    public string QuickUseMark = "NULL";

}
