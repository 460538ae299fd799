/*
 * Holds references to the tutorial overlay's hint text, mask hole and blocking mask.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialUIControl : MonoBehaviour
{
    public Text detailsText;
    public RectTransform maskCircleHole;
    public GameObject maskCircleHoleAnimGO;
    public GameObject blockMaskGO;
}
