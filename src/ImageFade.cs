/*
 * Dims a full-screen image to half-opaque black with DOTween while blocking clicks, then fades it
 * clear and stops blocking once the fade ends; the screen views call FadeIn when leaving and
 * FadeOut when entering.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ImageFade : MonoBehaviour
{
    private Image fullScreenImage;
    
	// Use this for initialization
	void Start ()
	{
	    // Start makes the overlay fully transparent and click-through, so FadeIn and FadeOut must
	    // not run before it has assigned the image.
	    fullScreenImage = GetComponent<Image>();
	    fullScreenImage.color = new Color(0,0,0,0);
	    fullScreenImage.raycastTarget = false;

	}

    public void FadeIn(float _timeFade)
    {
        fullScreenImage.DOFade(.5f, _timeFade);
        // Clicks are blocked at once, before the fade finishes, so the dimmed screen stops input
        // for the whole transition.
        fullScreenImage.raycastTarget = true;
    }

    public void FadeOut(float _timeFade)
    {
        // Clicks stay blocked until the fade reaches zero, and only then does the completion
        // callback let them through.
        fullScreenImage.DOFade(0, _timeFade).OnComplete(()=>fullScreenImage.raycastTarget = false);
    }

    /// <summary>
    /// Resets the overlay at once with no tween, for a view that must start fully visible.
    /// </summary>
    public void ImmediatelyWhite()
    {
        fullScreenImage.color = new Color(0, 0, 0, 0);
        fullScreenImage.raycastTarget = false;
    }
}
