/*
 * Mana display: setMana writes the value to the slider and the text label.
 */
using UnityEngine;
using UnityEngine.UI;
public class ManaController : MonoBehaviour
{
    public GameObject health;
    public Slider Slider;
    public Text Text;
    public void setMana(int Mana)
    {
        Slider.value = Mana;
        Text.text = Mana.ToString();
    }
}
