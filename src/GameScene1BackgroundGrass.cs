/*
 * Keeps a grass layer at the target's x position and a fixed height of 15. It scrolls the layer's
 * texture only while A or D is held, so the grass seems to move against the player's walking.
 */
using UnityEngine;

public class GameScene1BackgroundGrass : MonoBehaviour
{
    [Range(-1f, 1f)]
    public float scrollSpeed;
    private float offset;
    private Material mat;
    int direction;

    public Transform target;
    float X;
    float Y;

    // Use this for initialization
    void Start()
    {
        scrollSpeed = 0.1f;
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {

        X = target.position.x;
        Y = 15;
        // The layer's z is kept as is, so only its x follows the target.
        transform.position = new Vector3(X, Y, transform.position.z);

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            // A is checked first, so holding both keys scrolls as if only A were held.
            if (Input.GetKey(KeyCode.A))
            {
                direction = 1;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                direction = -1;
            }
            // With speed 0.1, holding a key moves the offset by 0.01 per second; A moves it
            // forward and D backward.
            offset += (Time.unscaledDeltaTime * scrollSpeed * direction) / 10;
            mat.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
    }

}
