/*
 * Scrolls this renderer's main texture sideways at a constant rate to make a moving background.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    [Range(-1f, 1f)]
    public float scrollSpeed;
    private float offset;
    private Material mat;

    // Use this for initialization
    void Start()
    {
        // The speed is set in code, which overrides the Inspector range value.
        scrollSpeed = 0.15f;
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the scrolling going while the game's time scale is zero; at 0.15 the
        // offset grows by 0.015 per second.
        offset += (Time.unscaledDeltaTime * scrollSpeed) / 10;
        mat.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
