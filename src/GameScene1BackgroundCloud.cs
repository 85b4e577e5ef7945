/*
 * Scrolls the cloud texture in the negative x direction at a constant rate, whether or not the
 * game is paused.
 */
using UnityEngine;

public class GameScene1BackgroundCloud : MonoBehaviour
{
    [Range(-1f, 1f)]
    public float scrollSpeed;
    private float offset;
    private Material mat;

    //滚动云层往左移动

    // Use this for initialization
    void Start()
    {
        // This fixed negative speed sets the direction and overrides the Inspector value; the
        // offset changes by -0.01 per second.
        scrollSpeed = -0.1f;
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        offset += (Time.unscaledDeltaTime * scrollSpeed) / 10;
        mat.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

}
