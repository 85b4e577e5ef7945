/*
 * Drives the in-game menus from the keyboard each frame. Escape closes any open menu, or pauses
 * and opens the pause menu when none is open. E opens or closes the bag, and the death menu opens
 * once PlayerState reports death. Time.timeScale is the shared state, set to 0 while a menu pauses
 * play.
 */
using UnityEngine;

public class GameMenuController : MonoBehaviour
{
    [SerializeField]
    private PlayerState PlayerState;
    [SerializeField]
    private GameObject EscMenu;
    [SerializeField]
    private GameObject BagMenu;
    [SerializeField]
    private GameObject DeadMenu;

    GameObject[] Menus;

    void Start()
    {
        // Esc loops over this array in Update, and every menu starts hidden.
        Menus = new GameObject[] { EscMenu, BagMenu, DeadMenu };

        foreach (var item in Menus)
        {
            item.gameObject.SetActive(false);
        }
    }
    private void Esc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Stays true only if no menu was open, so one Escape press either closes menus or
            // opens the pause menu, not both.
            bool isAll = true;
            foreach (var item in Menus)
            {
                if (item.activeSelf)
                {
                    Time.timeScale = 1;
                    item.SetActive(false);
                    isAll = false;
                }
            }
            if (isAll)
            {
                Time.timeScale = 0;
                EscMenu.SetActive(true);
            }
        }
    }
    private void Dead()
    {
        if (PlayerState.isDead == true)
        {
            DeadMenu.SetActive(true);
        }
    }
    private void E()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (BagMenu.activeSelf)
            {
                // If the pause menu is still shown under the bag, time stays frozen.
                Time.timeScale = EscMenu.activeSelf ? 0 : 1;
                BagMenu.SetActive(false);
            }
            else
            {
                Time.timeScale = 0;
                BagMenu.SetActive(true);
                InventoryManage.refreshItem();
            }

        }
    }
    void Update()
    {
        // Once the death menu is showing, Escape and E are no longer read.
        if (DeadMenu.activeSelf == false)
        {
            Esc();
            E();
            Dead();
        }
    }
    public void clickExit()
    {
        // Close button handler for the bag, restoring normal time unless the pause menu is still shown.
        BagMenu.gameObject.SetActive(false);
        Time.timeScale = EscMenu.activeSelf ? 0 : 1;
    }
}
