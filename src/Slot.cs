/*
 * Display for one inventory cell. SetSlot copies an item's sprite, count, info and type into it.
 * When the entry is null it only hides the item display, leaving slotItem and type as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    public int slotID;
    public Item slotItem;
    public Image slotItemImage;
    public Text slotItemCount;
    public GameObject ItemInSlot;
    public string slotItemInfo;
    public string type;

    public void SetSlot(Item item)
    {
        if(item == null)
        {
            ItemInSlot.SetActive(false);
            return;
        }

        slotItem = item;
        slotItemImage.sprite = item.itemImage;
        slotItemCount.text = item.itemCount.ToString();
        slotItemInfo = item.itemInfo.ToString();
        type = item.type;

        if (!item.canCount)
        {
            slotItemCount.gameObject.SetActive(false);
        }
    }
}
