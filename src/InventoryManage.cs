/*
 * Keeps one scene-wide instance and exposes static methods that the drag and click handlers call.
 * These methods play the drop-zone animation, apply consumed items, show an item's details and
 * rebuild the bag and equipment grids from the NewInventory list. refreshItem is the central step:
 * it discards every slot object, recreates 21 slots from myBag.itemList (0–14 bag, 15–20
 * equipment) and recomputes attack, defence and maximum health. It builds those stats from the
 * snapshot taken by getADH plus the equipped items. Every static method goes through the instance
 * field, so none of them works before Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManage : MonoBehaviour
{
    private static InventoryManage instance;
    /// <summary>
    /// Slot objects created by refreshItem, indexed like myBag.itemList.
    /// </summary>
    public List<GameObject> Slot = new List<GameObject>();
    public Animator Drop;

    public GameObject inventorySlot;
    public GameObject EquipSlot;
    public PlayerState playerState;
    public Text AttackValue;
    public Text DefenceValue;
    public NewInventory myBag;
    public GameObject emptySlot;

    public GameObject AttackInfo;
    public GameObject DefenceInfo;
    public GameObject HealthInfo;
    public Text AttackText;
    public Text DefenceText;
    public Text HealthText;

    public Text itemInfo;
    public Text itemName;

    /// <summary>
    /// Snapshot taken by getADH; refreshItem adds equipment bonuses on top of these, so they stay 0
    /// until getADH has run.
    /// </summary>
    private int playerBaseAttack;
    private int playerBaseDefense;

    private void Awake()
    {
        // A newer instance takes over: the previous component is destroyed and the static field
        // points at this one.
        if (instance != null)
            Destroy(instance);
        instance = this;
    }

    public static void DropAnim()
    {
        instance.Drop.SetBool("isDrop", true);
    }
    public static void DropOver()
    {
        instance.Drop.SetBool("isDrop", false);
    }

    /// <summary>
    /// Adds attack and defence onto the player and onto the base that refreshItem builds on, so
    /// they outlast the next refresh, and heals by hea but never past maxHealth, on the bar and in
    /// nowHealth. With 80 health, hea 30 and max 100 the health is set to 100; with hea 10 it
    /// becomes 90. The slider value is cast to int first, so fractional health is dropped.
    /// </summary>
    public static void PlayerUseItem(int att,int def,int hea)
    {
        instance.playerState.attackPower += att;
        instance.playerState.defence += def;
        instance.playerBaseAttack += att;
        instance.playerBaseDefense += def;
        if ((int)instance.playerState.Health.Slider.value + hea > instance.playerState.maxHealth)
        {
            instance.playerState.Health.setHealth(instance.playerState.maxHealth);
        }
        else
            instance.playerState.Health.setHealth((int)instance.playerState.Health.Slider.value + hea);
        instance.playerState.nowHealth = (int)instance.playerState.Health.Slider.value;
    }

    /// <summary>
    /// Copies the current attack and defence as the base that refreshItem builds on, so any gain
    /// applied before this call becomes part of the base.
    /// </summary>
    public static void getADH()
    {
        instance.playerBaseDefense = instance.playerState.defence;
        instance.playerBaseAttack = instance.playerState.attackPower;
    }

    /// <summary>
    /// Shows only the stat rows whose value is non-zero, each with a plus prefix; for example
    /// attack 5 shows "+5" and defence 0 hides the defence row.
    /// </summary>
    public static void changeInfo(string itemInfo,string itemName,int AttackP,int Defence,int Health)
    {
        instance.itemInfo.text = itemInfo;
        instance.itemName.text = itemName;
        
        instance.AttackInfo.gameObject.SetActive(false);
        instance.DefenceInfo.gameObject.SetActive(false);
        instance.HealthInfo.gameObject.SetActive(false);

        if (AttackP != 0)
        {
            instance.AttackInfo.gameObject.SetActive(true);
            instance.AttackText.text = "+" + AttackP.ToString();
        }
        if (Defence != 0)
        {
            instance.DefenceInfo.gameObject.SetActive(true);
            instance.DefenceText.text = "+" + Defence.ToString();
        }
        if (Health != 0)
        {
            instance.HealthInfo.gameObject.SetActive(true);
            instance.HealthText.text = "+" + Health.ToString();
        }
    }

    /// <summary>
    /// Rebuilds both grids from myBag.itemList and resets the player's stats, so it has to run
    /// after every change to the list; itemList needs at least 21 entries.
    /// </summary>
    public static void refreshItem()
    {
        int playerAttackPlus = 0;
        int playerDefencePlus = 0;
        int playerHealthPlus = 0;

        instance.AttackInfo.gameObject.SetActive(false);
        instance.DefenceInfo.gameObject.SetActive(false);
        instance.HealthInfo.gameObject.SetActive(false);

        // Destroy is deferred to the end of the frame, so childCount does not shrink inside the
        // loop and every old child is visited.
        for (int i = 0; i < instance.inventorySlot.transform.childCount;i++)
        {
            if (instance.inventorySlot.transform.childCount == 0)
                break;
            Destroy(instance.inventorySlot.transform.GetChild(i).gameObject);
        }
        for(int i = 0; i < instance.EquipSlot.transform.childCount; i++)
        {
            if (instance.inventorySlot.transform.childCount == 0)
                break;
            Destroy(instance.EquipSlot.transform.GetChild(i).gameObject);
        }

        instance.Slot.Clear();
        // Each bag slot gets its list index as slotID, which the drag handlers use to map back to
        // itemList.
        for (int i = 0; i < 15; i++)
        {
            instance.Slot.Add(Instantiate(instance.emptySlot));
            instance.Slot[i].transform.SetParent(instance.inventorySlot.transform);
            instance.Slot[i].GetComponentInChildren<Slot>().slotID = i;

            instance.Slot[i].GetComponentInChildren<Slot>().SetSlot(instance.myBag.itemList[i]);
        }
        // The switch tags each equipment slot with the part it accepts, but SetSlot replaces that
        // type with the equipped item's own type when the slot is filled.
        for (int i = 15; i < 21;i++)
        {
            instance.Slot.Add(Instantiate(instance.emptySlot));
            instance.Slot[i].transform.SetParent(instance.EquipSlot.transform);
            instance.Slot[i].GetComponentInChildren<Slot>().slotID = i;
            switch (i)
            {
                case 15:
                    instance.Slot[i].GetComponentInChildren<Slot>().type = "Head";
                    break;
                case 16:
                    instance.Slot[i].GetComponentInChildren<Slot>().type = "Body";
                    break;
                case 17:
                    instance.Slot[i].GetComponentInChildren<Slot>().type = "Leg";
                    break;
                case 18:
                    instance.Slot[i].GetComponentInChildren<Slot>().type = "Shoes";
                    break;
                case 19:
                    instance.Slot[i].GetComponentInChildren<Slot>().type = "Weapon";
                    break;
                case 20:
                    instance.Slot[i].GetComponentInChildren<Slot>().type = "Accessory";
                    break;
                default:
                    break;
            }
            
            instance.Slot[i].GetComponentInChildren<Slot>().SetSlot(instance.myBag.itemList[i]);
            // Only filled equipment slots add to the totals; bag items never change stats.
            if (instance.Slot[i].GetComponentInChildren<Slot>().slotItem != null)
            {
                playerAttackPlus += instance.Slot[i].GetComponentInChildren<Slot>().slotItem.attackPower;
                playerDefencePlus += instance.Slot[i].GetComponentInChildren<Slot>().slotItem.defence;
                playerHealthPlus += instance.Slot[i].GetComponentInChildren<Slot>().slotItem.Health;
            }
        }

        // Totals are base plus equipment: base attack 10 with a +5 weapon and a +2 helmet gives
        // 17. PlayerUseItem adds a used item's attack and defence to that base.
        playerHealthPlus += instance.playerState.baseHealth;
        playerAttackPlus += instance.playerBaseAttack;
        playerDefencePlus += instance.playerBaseDefense;

        instance.playerState.attackPower = playerAttackPlus;
        instance.playerState.defence = playerDefencePlus;
        // Maximum health is base health plus equipment health, written to both the health bar and
        // the player state.
        instance.playerState.Health.setMaxHealth(playerHealthPlus);
        instance.playerState.maxHealth = playerHealthPlus;
        if (instance.playerState.Health.Slider.value > playerHealthPlus)
        {
            instance.playerState.Health.setMaxHealth(playerHealthPlus);
        }

        instance.AttackValue.text = instance.playerState.attackPower.ToString();
        instance.DefenceValue.text = instance.playerState.defence.ToString();
    }
}
