/*
 * Starts the town music through the shared AudioManager when this object starts.
 */
using UnityEngine;

public class PlayBGMInTown : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.PlaySound(AudioName.TownBGM);
    }
}
