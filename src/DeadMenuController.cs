/*
 * Runs the menu shown after death. Each child toggle of the group gets a listener, and when a
 * toggle turns on, its GameObject name picks a scene to load: the active scene again, "GameScene
 * 1", or "MenuScene".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeadMenuController : MonoBehaviour
{
    //重新开始游戏菜单
    [SerializeField]
    private ToggleGroup TG;

    void Start()
    {
        Toggle[] toggles = TG.GetComponentsInChildren<Toggle>();

        for (int i = 0; i < toggles.Length; i++)
        {
            // A new local on each pass, so each listener's closure holds its own toggle.
            Toggle toggle = toggles[i];

            toggle.onValueChanged.AddListener(
                (ison) => OnToggleValueChanged(toggle)
                );
        }
    }

    private void OnToggleValueChanged(Toggle toggle)
    {
        // Turning a toggle off also raises onValueChanged, so this check keeps deselection from
        // loading a scene.
        if (toggle.isOn == true)
        {
            switch (toggle.name)
            {

                case "Restart":
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case "BackTown":
                    SceneManager.LoadScene("GameScene 1");
                    break;
                case "BackMainMenu":
                    SceneManager.LoadScene("MenuScene");
                    break;
                default:
                    break;
            }
        }
    }
}
