/*
 * Lets an item icon be dragged out of its slot and, on release, acts on the name of the UI object
 * under the pointer. The outcomes are swapping with another item, moving into an empty bag or
 * equipment slot, binding a copy to a quick-use box, consuming the item on the character, or
 * discarding it on the drop area. Each outcome edits myBag.itemList and then calls
 * InventoryManage.refreshItem, which rebuilds all slots from that list. So the list persists, not
 * where the icon was reparented. Parent and currentItemID remember the origin slot between
 * OnBeginDrag and OnEndDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemOnDrag : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler
{
    /// <summary>
    /// Origin slot object; its Slot component holds the item being dragged.
    /// </summary>
    public Transform Parent;
    public NewInventory myBag;
    /// <summary>
    /// itemList index of the origin slot, read from the Slot above this icon.
    /// </summary>
    public int currentItemID;
    public void OnBeginDrag(PointerEventData eventData)
    {
        Parent = transform.parent;
        transform.position = eventData.position;
        // Turning off raycast blocking lets the pointer raycast see what lies under the dragged
        // icon, which OnDrag and OnEndDrag rely on; it is turned back on at the end of OnEndDrag.
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        currentItemID = GetComponentInParent<Slot>().slotID;

        // Lifting the icon four levels up takes it out of its slot and grid, so it draws above the
        // other slots while moving.
        transform.SetParent(transform.parent.parent.parent.parent);
    }
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        // The drop-zone highlight plays only while the pointer is over the object named Drop.
        if (eventData.pointerCurrentRaycast.gameObject?.name == "Drop")
        {
            InventoryManage.DropAnim();
        }
        else
            InventoryManage.DropOver();
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Released on another item icon: that icon's parent is its slot, and the slot's parent is
        // the grid whose name tells bag from equipment.
        if(eventData.pointerCurrentRaycast.gameObject?.name == "Item")
        {
            // Bag to bag: the two itemList entries are swapped and the other icon moves into the
            // origin slot. For example, dragging from slotID 2 onto slotID 7 exchanges entries 2
            // and 7.
            if(eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.name == "SlotGrid" && Parent.parent.name == "SlotGrid")
            {
                transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform.parent);
                transform.position = eventData.pointerCurrentRaycast.gameObject.transform.parent.position;

                Item tempItem = myBag.itemList[currentItemID];
                myBag.itemList[currentItemID] = myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID];
                myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID] = tempItem;

                currentItemID = eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID;

                eventData.pointerCurrentRaycast.gameObject.transform.SetParent(Parent);
                eventData.pointerCurrentRaycast.gameObject.transform.position = Parent.position;

                Parent = transform.parent;
            }
            else if (eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.name == "EquipsGrid" && Parent.parent.name == "SlotGrid")
            {
                // Bag onto an occupied equipment slot: SetSlot copies each item's type onto its
                // Slot, so this compares the two items' types. The swap happens only when they
                // match, such as a Weapon onto the equipped Weapon.
                if (Parent.GetComponent<Slot>().type == eventData.pointerCurrentRaycast.gameObject.transform.parent.GetComponent<Slot>().type)
                {
                    transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform.parent);
                    transform.position = eventData.pointerCurrentRaycast.gameObject.transform.parent.position;

                    Item tempItem = myBag.itemList[currentItemID];
                    myBag.itemList[currentItemID] = myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID];
                    myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID] = tempItem;

                    currentItemID = eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID;

                    eventData.pointerCurrentRaycast.gameObject.transform.SetParent(Parent);
                    eventData.pointerCurrentRaycast.gameObject.transform.position = Parent.position;

                    Parent = transform.parent;
                }
                else
                {
                    // Mismatched types send the icon back to its origin slot and leave the list
                    // unchanged.
                    transform.SetParent(Parent);
                    transform.position = Parent.position;
                }
            }
            else if (eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.name == "SlotGrid" && Parent.parent.name == "EquipsGrid")
            {
                // Equipment onto a bag item uses the same type test, so an equipped item can only
                // be exchanged for a bag item of its own type.
                if (Parent.GetComponent<Slot>().type == eventData.pointerCurrentRaycast.gameObject.transform.parent.GetComponent<Slot>().type)
                {
                    transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform.parent);
                    transform.position = eventData.pointerCurrentRaycast.gameObject.transform.parent.position;

                    Item tempItem = myBag.itemList[currentItemID];
                    myBag.itemList[currentItemID] = myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID];
                    myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID] = tempItem;

                    currentItemID = eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<Slot>().slotID;

                    eventData.pointerCurrentRaycast.gameObject.transform.SetParent(Parent);
                    eventData.pointerCurrentRaycast.gameObject.transform.position = Parent.position;

                    Parent = transform.parent;
                }
                else
                {
                    transform.SetParent(Parent);
                    transform.position = Parent.position;
                }
            }
            else
            {
                // Any other grid combination returns the icon home.
                transform.SetParent(Parent);
                transform.position = Parent.position;
            }
        }
        else if (eventData.pointerCurrentRaycast.gameObject?.name == "SlotItemBoard(Clone)")
        {
            // Released on a slot board itself rather than an icon. Equipment boards sit two levels
            // below the object named Equips.
            if(eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.name == "Equips")
            {
                // Items that cannot be equipped never enter an equipment slot.
                if (Parent.GetComponent<Slot>().slotItem.canEquip)
                {
                    // Each equipment index accepts one item type: 15 Head, 16 Body, 17 Leg, 18
                    // Shoes, 19 Weapon, 20 Accessory. The item is copied to the target index, and
                    // the origin entry is cleared unless the target is the origin slot itself.
                    if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID == 15 && Parent.GetComponent<Slot>().slotItem.type == "Head")
                    {
                        transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                        transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                        myBag.itemList[transform.parent.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                        if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                        {
                            myBag.itemList[currentItemID] = null;
                        }

                        Parent = transform.parent;
                    }
                    if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID == 16 && Parent.GetComponent<Slot>().slotItem.type == "Body")
                    {
                        transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                        transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                        myBag.itemList[transform.parent.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                        if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                        {
                            myBag.itemList[currentItemID] = null;
                        }

                        Parent = transform.parent;
                    }
                    if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID == 17 && Parent.GetComponent<Slot>().slotItem.type == "Leg")
                    {
                        transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                        transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                        myBag.itemList[transform.parent.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                        if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                        {
                            myBag.itemList[currentItemID] = null;
                        }

                        Parent = transform.parent;
                    }
                    if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID == 18 && Parent.GetComponent<Slot>().slotItem.type == "Shoes")
                    {
                        transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                        transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                        myBag.itemList[transform.parent.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                        if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                        {
                            myBag.itemList[currentItemID] = null;
                        }

                        Parent = transform.parent;
                    }
                    if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID == 19 && Parent.GetComponent<Slot>().slotItem.type == "Weapon")
                    {
                        transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                        transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                        myBag.itemList[transform.parent.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                        if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                        {
                            myBag.itemList[currentItemID] = null;
                        }

                        Parent = transform.parent;
                    }
                    if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID == 20 && Parent.GetComponent<Slot>().slotItem.type == "Accessory")
                    {
                        transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                        transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                        myBag.itemList[transform.parent.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                        if (eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                        {
                            myBag.itemList[currentItemID] = null;
                        }
                        Parent = transform.parent;
                    }
                    else
                    {
                        // Only the Accessory test has this fallback. A matching branch above has
                        // already set Parent to the new slot, so this leaves that item in place
                        // and only sends an unmatched item home.
                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                }
                else
                {
                    transform.SetParent(Parent);
                    transform.position = Parent.position;
                }
            }
            else if(eventData.pointerCurrentRaycast.gameObject.transform.childCount != 0)
            {
                // A bag board with children: an active first child means the slot still shows an
                // item, so the drop is refused. Otherwise the item moves there and the origin
                // entry is cleared.
                if(eventData.pointerCurrentRaycast.gameObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    Debug.Log(1);
                    transform.SetParent(Parent);
                    transform.position = Parent.position;
                }
                else
                {
                    transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                    transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                    myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                    myBag.itemList[currentItemID] = null;

                    Parent = transform.parent;
                }
            }
            else
            {
                // A board with no children counts as empty and receives the item.
                transform.SetParent(eventData.pointerCurrentRaycast.gameObject.transform);
                transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;

                myBag.itemList[eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID] = myBag.itemList[currentItemID];
                // When the target is the origin slot, the entry was just written back onto itself,
                // so clearing it would lose the item.
                if(eventData.pointerCurrentRaycast.gameObject.GetComponent<Slot>().slotID != Parent.GetComponent<Slot>().slotID)
                {
                    myBag.itemList[currentItemID] = null;
                }

                Parent = transform.parent;
            }
        }
        else if (eventData.pointerCurrentRaycast.gameObject?.name == "BlackBorderQ")
        {
            // Quick-use box Q: only an item with no binding yet (mark "NULL") and with canUse gets
            // bound. A copy of this icon goes into the box, and the original always returns to its
            // slot.
            if(Parent.GetComponent<Slot>().slotItem.QuickUseMark.Equals("NULL"))
            {
                if(eventData.pointerCurrentRaycast.gameObject.transform.childCount == 0)
                {
                    if(Parent.GetComponent<Slot>().slotItem.canUse)
                    {
                        Instantiate(this.gameObject, eventData.pointerCurrentRaycast.gameObject.transform).transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;
                        // The mark lives on the shared Item asset, so it follows the item wherever
                        // the bag later moves it.
                        myBag.itemList[currentItemID].QuickUseMark = "Q";

                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                    else
                    {
                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                }
                else
                {
                    if(Parent.GetComponent<Slot>().slotItem.canUse)
                    {
                        // Replacing an existing binding: the first bag item (indices 0–14) still
                        // marked Q is unbound. Then any old icon copies among the box's children
                        // are destroyed before the new copy is added.
                        for(int i = 0; i < 15; i++)
                        {
                            if (myBag.itemList[i] != null && myBag.itemList[i].QuickUseMark.Equals("Q"))
                            {
                                myBag.itemList[i].QuickUseMark = "NULL";
                                break;
                            }
                        }
                        for (int i = 0; i < eventData.pointerCurrentRaycast.gameObject.transform.childCount; i++)
                        {
                            if (eventData.pointerCurrentRaycast.gameObject.transform.GetChild(i).GetComponent<ItemOnDrag>() != null)
                            {
                                Destroy(eventData.pointerCurrentRaycast.gameObject.transform.GetChild(i).gameObject);
                            }
                        }
                        Instantiate(this.gameObject, eventData.pointerCurrentRaycast.gameObject.transform).transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;
                        myBag.itemList[currentItemID].QuickUseMark = "Q";

                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                    else
                    {
                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                }
            }
            else
            {
                transform.SetParent(Parent);
                transform.position = Parent.position;
            }
        }
        else if (eventData.pointerCurrentRaycast.gameObject?.name == "BlackBorder2")
        {
            // Quick-use box 2 applies the same binding conditions with the mark "2". When the box
            // is occupied, the previous item's "2" mark is cleared and its old icon copies are
            // destroyed before the new copy is added.
            if (Parent.GetComponent<Slot>().slotItem.QuickUseMark == "NULL")
            {
                if (eventData.pointerCurrentRaycast.gameObject.transform.childCount == 0)
                {
                    if (Parent.GetComponent<Slot>().slotItem.canUse)
                    {
                        Instantiate(this.gameObject, eventData.pointerCurrentRaycast.gameObject.transform).transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;
                        myBag.itemList[currentItemID].QuickUseMark = "2";

                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                    else
                    {
                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                }
                else
                {
                    if (Parent.GetComponent<Slot>().slotItem.canUse)
                    {
                        for(int i = 0; i < 15; i++)
                        {
                            if (myBag.itemList[i] != null && myBag.itemList[i].QuickUseMark.Equals("2"))
                            {
                                myBag.itemList[i].QuickUseMark = "NULL";
                                break;
                            }
                        }
                        for (int i = 0; i < eventData.pointerCurrentRaycast.gameObject.transform.childCount; i++)
                        {
                            if (eventData.pointerCurrentRaycast.gameObject.transform.GetChild(i).GetComponent<ItemOnDrag>() != null)
                            {
                                Destroy(eventData.pointerCurrentRaycast.gameObject.transform.GetChild(i).gameObject);
                            }
                        }
                        Instantiate(this.gameObject, eventData.pointerCurrentRaycast.gameObject.transform).transform.position = eventData.pointerCurrentRaycast.gameObject.transform.position;
                        myBag.itemList[currentItemID].QuickUseMark = "2";

                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                    else
                    {
                        transform.SetParent(Parent);
                        transform.position = Parent.position;
                    }
                }
            }
            else
            {
                transform.SetParent(Parent);
                transform.position = Parent.position;
            }
        }
        else if (eventData.pointerCurrentRaycast.gameObject?.name == "Character" && Parent.GetComponent<Slot>().slotItem.canUse)
        {
            // Released on the character with a usable item: its stats are applied once through
            // PlayerUseItem, then one is taken from the stack. A count of 3 becomes 2, and a count
            // of 1 empties the slot.
            int tempAttack, tempDefence, tempHealth;

            tempAttack = Parent.GetComponent<Slot>().slotItem.attackPower;
            tempDefence = Parent.GetComponent<Slot>().slotItem.defence;
            tempHealth = Parent.GetComponent<Slot>().slotItem.Health;
            InventoryManage.PlayerUseItem(tempAttack, tempDefence, tempHealth);

            Destroy(this.gameObject);
            if (myBag.itemList[currentItemID].itemCount > 1)
                myBag.itemList[currentItemID].itemCount--;
            else
                myBag.itemList[currentItemID] = null;
        }
        else if (eventData.pointerCurrentRaycast.gameObject?.name == "Drop")
        {
            // The count is stored on the shared Item asset that pickups increment, so a discarded
            // stackable item is reset to 1 before its slot is cleared.
            if (myBag.itemList[currentItemID].canCount)
                myBag.itemList[currentItemID].itemCount = 1;
            myBag.itemList[currentItemID] = null;
            Destroy(this.gameObject);
            InventoryManage.DropOver();
        }
        else
        {
            transform.SetParent(Parent);
            transform.position = Parent.position;
        }
        // Restores the icon size and raycast blocking, then rebuilds every slot from itemList so
        // the display matches whatever the branches above changed.
        GetComponent<RectTransform>().sizeDelta = new Vector2(40f, 40f);
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        InventoryManage.refreshItem();

    }
    public void OnClick()
    {
        // Shows the details of the item in this icon's slot, read from the list entry at that
        // slot's index.
        currentItemID = GetComponentInParent<Slot>().slotID;
        InventoryManage.changeInfo(myBag.itemList[currentItemID].itemInfo,
            myBag.itemList[currentItemID].itemName, 
            myBag.itemList[currentItemID].attackPower,
            myBag.itemList[currentItemID].defence,
            myBag.itemList[currentItemID].Health);
    }
}
