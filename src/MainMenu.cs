/*
 * Runs the title menu. Toggles in the group start a new game, load, or quit, keyed on the toggle's
 * GameObject name. Every frame, a UI raycast under the mouse enlarges and turns yellow the label
 * being hovered, and restores the one hovered before. LabelUI remembers the highlighted label, and
 * changeFlag is false while a highlight is applied.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    [SerializeField]
    private ToggleGroup TG;
    [SerializeField]
    private NewInventory myBag;

    private Toggle currentSelection
    {
        get { return TG.GetFirstActiveToggle(); }
    }

    GameObject LabelUI;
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

    /// <summary>
    /// True means no label carries the highlight. False means LabelUI is at 1.2 scale and yellow,
    /// and must be reset before LabelUI is replaced.
    /// </summary>
    private bool changeFlag = true;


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

        // Only the top-most hit, list[0], is examined. When nothing is hit at all, the current
        // highlight is left as it is.
        if (list.Count > 0)//投射出的光线碰撞的结果
        {
            // Unity formats a GameObject's ToString as its name followed by its type in
            // parentheses, so this matches any object named Label.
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
                    LabelUI = list[0].gameObject;//将此物体进行保存
                }
                if (changeFlag == true)//如果标志位是true，则说明之前碰撞的物体是不同物体，且标志位未改变。则进行处理
                {
                    // X and Y are scaled by 1.2 and Z is left at 1, which is enough for a flat UI
                    // text.
                    LabelUI.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1f);//进行相应效果处理
                    LabelUI.GetComponent<Text>().color = Color.yellow;
                    changeFlag = false;//然后将标志位设置为false，防止多次执行。
                }
            }
            else//如果不是碰撞到label物体，且标志位是false，则说明标志位还未变为初始值
            {
                if (changeFlag == false)
                {
                    LabelUI.GetComponent<RectTransform>().localScale = Vector3.one;//进行相应处理
                    LabelUI.GetComponent<Text>().color = Color.white;

                    changeFlag = true;//然后将标志位设置为true。
                }
            }
        }
    }

    /// <summary>
    /// Resets the bag for a new game. Each countable item has its count set back to 1, and then
    /// every slot is set to null. The list keeps its length, so slots stay in place.
    /// </summary>
    private void cleanData()
    {
        for (int i = 0; i < myBag.itemList.Count; i++)
        {
            if (myBag.itemList[i] != null)
            {
                if (myBag.itemList[i].canCount == true)
                {
                    myBag.itemList[i].itemCount = 1;
                }
                myBag.itemList[i] = null;
            }
        }
    }

    private void OnToggleValueChanged(Toggle toggle)
    {
        // Both NewGame and Load set timeScale to 1 so the scene runs at normal speed, even if a
        // paused game left it at 0. Only NewGame empties the bag first. Load enters the same scene
        // with whatever the bag already holds.
        switch (toggle.name)
        {

            case "NewGame":
                Time.timeScale = 1;
                cleanData();
                SceneManager.LoadScene("GameScene 1");
                break;
            case "Load":

                Time.timeScale = 1;
                SceneManager.LoadScene("GameScene 1");

                break;
            case "Setting":
                break;
            case "Quit":
                Application.Quit();
                break;
            default:
                break;
        }

    }
}
