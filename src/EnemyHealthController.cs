/*
 * Enemy health bar that keeps the current health as an int beside a Slider; the hurt state reads
 * and lowers nowHealth, and the bar object is shown or hidden through isActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthController : MonoBehaviour
{

    [HideInInspector]
    public Slider Slider;
    [HideInInspector]
    public int nowHealth;

    void Start()
    {
        Slider = GetComponent<Slider>();
    }
    public void setMaxHealth(int maxHealth)
    {
        Slider.maxValue = maxHealth;
        nowHealth = maxHealth;
    }
    public void setHealth(int Health)
    {
        nowHealth = Health;
        Slider.value = nowHealth;
    }
    public void isActive(bool isHurted)
    {
        if (isHurted)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
