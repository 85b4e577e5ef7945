/*
 * Scrolls a second cloud texture in the positive x direction at a constant rate, opposite to the
 * other cloud layer.
 */
using UnityEngine;

public class GameScene1BackgroundCloud1 : MonoBehaviour
{
    [Range(-1f, 1f)]
    public float scrollSpeed;
    private float offset;
    private Material mat;

    //滚动云层往右移动

    // Use this for initialization
    void Start()
    {
        // The positive speed overrides the Inspector value and moves the offset by 0.01 per
        // second.
        scrollSpeed = 0.1f;
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        offset += (Time.unscaledDeltaTime * scrollSpeed) / 10;
        mat.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

}
