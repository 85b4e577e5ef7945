/*
 * Chest the player opens with F while standing in its trigger: the key toggles the parent
 * Animator's isOpen flag, and the first opening starts a coroutine that throws random loot out in
 * bursts; later openings only animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChestController : MonoBehaviour
{
    public Canvas F;
    public Animator anim;
    public ItemEntity[] loots;
    private bool canDrop = true;
    private  bool canOpen;
    public int DropTime;
    private float DropWaitTime;
    private void Start()
    {
        F.gameObject.SetActive(false);
        anim = GetComponentInParent<Animator>();
    }
    private void Update()
    {
        if(canOpen == true)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                if (anim.GetBool("isOpen"))
                {
                    anim.SetBool("isOpen", false);
                }
                else
                {
                    anim.SetBool("isOpen", true);
                    // DropLoots clears canDrop during the coroutine's first synchronous step, so
                    // only the first opening drops; with DropTime of 0 or less nothing spawns and
                    // canDrop stays true.
                    if(canDrop == true)
                    {
                        StartCoroutine(Drop());
                    }
                
                }
            }
        }

    }
    IEnumerator Drop()
    {
        // Each pass drops five items and then waits 0.5 s; DropTime 12 runs i = 0, 5, 10 for 15
        // items.
        for(int i = 0; i < DropTime; i+=5)
        {
            DropLoots();
            DropLoots();
            DropLoots();
            DropLoots();
            DropLoots();
            yield return new WaitForSeconds(0.5f);
        }
    }
    private void DropLoots()
    {
        if(this.gameObject != null)
        {
            Vector3 position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            var loot = Instantiate(loots[Random.Range(0, loots.Length)], position, Quaternion.identity);
            // Pushes the loot up and sideways with a force of 100 times a random vector, x in
            // -2..2 and y in 4..5.
            loot.GetComponent<Rigidbody2D>().AddForce(100 * new Vector2(Random.Range(-2f, 2f), Random.Range(4f, 5f)));
            canDrop = false;
        }
       
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            F.gameObject.SetActive(true);
            canOpen = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            F.gameObject.SetActive(false);
            canOpen = false;
        }
    }
}
