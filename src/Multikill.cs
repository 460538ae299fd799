/*
 * Resets the multikill text and image to opaque white each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Multikill : MonoBehaviour
{
    public Text number;
    public Image imageMulti;
    void OnEnable ()
    {
        number.color = Color.white;
        imageMulti.color = Color.white;
    }
}
