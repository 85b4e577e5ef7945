/*
 * Player health display: setHealth writes the value to both the slider and the text label, while
 * setMaxHealth sets only the slider's maximum.
 */
using UnityEngine;
using UnityEngine.UI;
public class HealthController : MonoBehaviour
{
    public GameObject health;
    public Slider Slider;
    public Text Text;
    public void setHealth(int Health)
    {
        Slider.value = Health;
        Text.text = Health.ToString();
    }
    public void setMaxHealth(int MaxHealth)
    {
        Slider.maxValue = MaxHealth;
    }
}
