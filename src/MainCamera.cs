/*
 * Follows the target smoothly in x and y, keeping the camera's own z. It uses a side offset that
 * flips with the target's facing and holds the camera at least at x 11 and y 15. Start also begins
 * the scene music through AudioManager.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    public Transform target;
    //控制相机延迟跟随
    public float smoothSpeed;
    //相机偏移量
    public Vector3 offset;

    Vector3 X;
    Vector3 Y;
    Vector3 Z;

    /// <summary>
    /// Setting the value here overrides any value entered in the Inspector.
    /// </summary>
    private void Awake()
    {
        //设置相机的移动速度，不知道为什么在Inspector上的数字没有生效
        smoothSpeed = 0.03f;
    }

    private void Start()
    {
        // This only plays if AudioManager's Start has already filled its dictionary, so it depends
        // on script execution order.
        AudioManager.PlaySound(AudioName.GameScene1BGM);
    }

    /// <summary>
    /// The sign of the target's x scale shows which way it faces, so the camera leads by 3 units on
    /// that side.
    /// </summary>
    private void Update()
    {
        //相机x轴的偏移是根据玩家朝向改变的
        offset = new Vector3(3 * target.localScale.x, 3, -10);
    }

    private void FixedUpdate()
    {
        // Below target x 11 the camera stays at x 11, and below target y 15 it stays at y 15.
        if (target.position.x>11)
        {
            X = new Vector3(target.position.x + offset.x, 0, 0);
        }
        else
        {
            X = new Vector3(11, 0, 0);
        }

        if (target.position.y > 15)
        {
            Y = new Vector3(0, target.position.y+offset.y, 0);
        }
        else
        {
            Y = new Vector3(0, 15, 0);
        }
        

        Vector3 desiredPosition = new Vector3(X.x,Y.y,transform.position.z);
        // A fixed fraction per physics step closes 3 percent of the remaining gap, so a 10-unit
        // gap shrinks by 0.3 on the first step and slows as it closes.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = smoothedPosition;
    }
}
