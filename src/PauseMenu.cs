/*
 * Runs the pause panel. Toggles in the group resume the game, open settings, or return to the main
 * menu, chosen by GameObject name. While the panel is active, each frame raycasts the UI under the
 * mouse, enlarging and turning yellow the hovered label and restoring the previous one. LabelUI is
 * readable by other scripts but is set only here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    private ToggleGroup TG;
    /// <summary>
    /// False while LabelUI carries the 1.2 scale and yellow colour, and true once it has been
    /// restored.
    /// </summary>
    private bool changeFlag = true;//表示标志位未改变
    private GameObject currentUI;
    public GameObject LabelUI
    {
        get; private set;
    }



    void Start()
    {
        Toggle[] toggles = TG.GetComponentsInChildren<Toggle>();

        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle toggle = toggles[i];

            toggle.onValueChanged.AddListener(
                (ison) => OnToggleValueChanged(toggle)
            );
        }
    }
    void Update()
    {
        //设置射线
        PointerEventData uiTouch = new PointerEventData(EventSystem.current);
        //设置射线所在位置
        uiTouch.position = Input.mousePosition;
        //定义存储投射信息容器
        List<RaycastResult> list = new List<RaycastResult>();
        //选择系统投射射线
        EventSystem.current.RaycastAll(uiTouch, list);

        if (list.Count > 0)//投射出的光线碰撞的结果
        {
            // Matches any GameObject named Label, because Unity's ToString gives the name followed
            // by the type in parentheses.
            if (list[0].gameObject.ToString() == "Label (UnityEngine.GameObject)")//碰撞到的物体是Label
            {
                if (LabelUI != list[0].gameObject)//如果碰撞到的物体与上次碰撞到的物体不相同
                {
                    // Moving straight from one label to another resets the old one first.
                    if (changeFlag == false)
                    {
                        LabelUI.GetComponent<RectTransform>().localScale = Vector3.one;
                        LabelUI.GetComponent<Text>().color = Color.white;
                        changeFlag = true;
                    }
                    // Every later reset and highlight goes through this reference, so it must be
                    // stored before the highlight step below runs.
                    LabelUI = list[0].gameObject;//将此物体进行保存
                }
                if (changeFlag == true)//如果标志位是true，则说明之前碰撞的物体是不同物体，且标志位未改变。则进行处理
                {
                    LabelUI.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1f);//进行相应效果处理
                    LabelUI.GetComponent<Text>().color = Color.yellow;
                    changeFlag = false;//然后将标志位设置为false，防止多次执行。
                }
            }
            else//如果不是碰撞到label物体，且标志位是false，则说明标志位还未变为初始值
            {
                // Only a label that is still highlighted gets restored, so moving the pointer
                // across other UI elements does no repeated work.
                if (changeFlag == false)
                {
                    LabelUI.GetComponent<RectTransform>().localScale = Vector3.one;//进行相应处理
                    LabelUI.GetComponent<Text>().color = Color.white;
                    changeFlag = true;//然后将标志位设置为true。
                }
            }
        }

    }

    private void OnToggleValueChanged(Toggle toggle)
    {
        if (toggle.isOn == true)
        {
            switch (toggle.name)
            {
                case "GameContinue":
                    // Setting timeScale to 1 undoes the pause; the panel then hides itself.
                    Time.timeScale = 1;
                    // The toggle's label is put back to normal size and white before the panel is
                    // hidden. While the object is inactive, Update stops running and cannot
                    // restore it.
                    toggle.GetComponentInChildren<Text>().GetComponent<RectTransform>().localScale = Vector3.one;
                    toggle.GetComponentInChildren<Text>().color = Color.white;
                    gameObject.SetActive(false);
                    break;
                case "SettingInGame":
                    toggle.GetComponentInChildren<Text>().GetComponent<RectTransform>().localScale = Vector3.one;
                    toggle.GetComponentInChildren<Text>().color = Color.white;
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
