/*
 * Ground item that the player picks up by holding S while inside its 2D trigger. The trigger
 * callbacks toggle canPick for objects tagged Player. Update then either adds the item to the
 * shared NewInventory or shows the bag-full warning.
 */
using UnityEngine;

public class ItemEntity : MonoBehaviour
{
    public Item thisItem;
    public NewInventory playerBag;
    public Canvas maxText;
    private bool canPick;
    private bool BagIsMax;
    /// <summary>
    /// Update's scan leaves this at the first empty index, and AddItemInMyBag reuses it to place
    /// the item.
    /// </summary>
    private int emptyIndex;

    private void Start()
    {
        maxText.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (canPick)
        {
            if (Input.GetKey(KeyCode.S))
            {
                BagIsMax = true;
                for (emptyIndex = 0; emptyIndex < playerBag.itemList.Count; emptyIndex++)
                {
                    if (playerBag.itemList[emptyIndex] == null)
                    {
                        BagIsMax = false;
                        break;
                    }
                }
                // A full bag blocks pickup unless the item stacks and is already in the bag, in
                // which case only its count rises.
                if (BagIsMax && (!thisItem.canCount || !playerBag.itemList.Contains(thisItem)))
                { 
                    isMaxOver();
                    isMax(); 
                }
                else
                    AddItemInMyBag();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            canPick = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            canPick = false;
        }
    }

    public void isMax()
    {
        maxText.gameObject.SetActive(true);
        gameObject.transform.GetComponent<Animator>().SetBool("isMax",true);
    }
    public void isMaxOver()
    {
        gameObject.transform.GetComponent<Animator>().SetBool("isMax", false);
        maxText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Destroy is deferred, so the rest of this method still runs this frame. A stackable item
    /// already in the bag gains one count; otherwise the item fills the empty index found by
    /// Update.
    /// </summary>
    public void AddItemInMyBag()
    {
        Destroy(gameObject);
        if (playerBag.itemList.Contains(thisItem) && thisItem.canCount)
        {
            thisItem.itemCount++;
        }
        else if (!playerBag.itemList.Contains(thisItem))
        {
            playerBag.itemList[emptyIndex] = thisItem;
        }
        else if(playerBag.itemList.Contains(thisItem) && !thisItem.canCount)
        {
            playerBag.itemList[emptyIndex] = thisItem;
        }
    }
}
