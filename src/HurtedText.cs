/*
 * Damage number popup; demageShowOver destroys the whole GameObject it sits on.
 */
using UnityEngine;
using UnityEngine.UI;

public class HurtedText : MonoBehaviour
{
    public Text HurtedDemageText;
    public Canvas HurtedCanvas;
    public Animator anim;


    
    public void demageShowOver()
    {
        Destroy(this.gameObject);
    }

}
