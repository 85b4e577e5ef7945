/*
 * Sign that shows its Border object only while a Player-tagged collider is inside its trigger,
 * hiding it at start and when the player leaves.
 */
using UnityEngine;

public class Sign : MonoBehaviour
{
    public GameObject Border;
    // Start is called before the first frame update
    void Start()
    {
        Border.gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Border.gameObject.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Border.gameObject.SetActive(false);
        }
    }

}
