/*
 * Sets up a second grass layer that works like the first one. It sits at height 18 and scrolls at
 * half the speed, so it reads as farther away when the player walks.
 */
using UnityEngine;

public class GameScene1BackgroundGrass2 : MonoBehaviour
{
    [Range(-1f, 1f)]
    public float scrollSpeed;
    private float offset;
    private Material mat;
    int direction;

    public Transform target;
    float X;
    float Y;

    //滚动速度较上一张稍慢

    // Use this for initialization
    void Start()
    {
        // With 0.05, holding A or D shifts the offset by 0.005 per second, half as much as the
        // nearer grass layer.
        scrollSpeed = 0.05f;
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        X = target.position.x;
        Y = 18;
        transform.position = new Vector3(X,Y,transform.position.z);

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            if (Input.GetKey(KeyCode.A))
            {
                // A takes priority over D, and the scroll runs only while one of them is held.
                direction = 1;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                direction = -1;
            }
            offset += (Time.unscaledDeltaTime * scrollSpeed * direction) / 10;
            mat.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
    }

}
