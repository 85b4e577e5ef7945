/*
 * Holds the clip names that callers pass to AudioManager.PlaySound and StopSound.
 */
using UnityEngine;

public class AudioName
{
    //场景一的BGM
    public static string GameScene1BGM = "Wandering_2";

    //城镇BGM
    public static string TownBGM = "3 -  Arctic Piano";
}
