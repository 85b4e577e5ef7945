/*
 * Door that shows an F prompt while the player is in its trigger and loads the Town scene when F
 * is held during that time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DoorController : MonoBehaviour
{
    public Canvas F; 
    // Start is called before the first frame update
    void Start()
    {
        F.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The prompt's active flag doubles as the player-in-range check, so no separate field is
        // kept.
        if ( F.gameObject.activeSelf == true)
        {
            if (Input.GetKey(KeyCode.F))
            {
                SceneManager.LoadScene("Town");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            F.gameObject.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            F.gameObject.SetActive(false);
        }
    }

}
