/*
 * Animates a single daily gift reward on the UI. Setup places it at a given local position, starts
 * a grow-and-rise animation and immediately calls AddValue, the hook that subclasses override to
 * grant the item. The item hides itself after the animation plus a one-second wait, or earlier
 * when pressed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DailyGiftItemController : MonoBehaviour
{
    public Text amountText;
    protected int amount;
    RectTransform rectTrans;
    private EventTrigger eventTrigger;

    // Use this for initialization
    protected virtual void Start()
    {
        // Requires an EventTrigger on the same object; a PointerDown entry lets the player dismiss
        // the item early.
        eventTrigger = gameObject.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { Disappear(); });
        eventTrigger.triggers.Add(entry);
    }

    public virtual void Setup(int _amount, Vector3 _posInstantiate, bool isEnoughDay)
    {
        amount = _amount;
        amountText.text = amount.ToString();
        rectTrans = gameObject.GetComponent<RectTransform>();
        rectTrans.localPosition = _posInstantiate;
        MoveAndZoomIn(isEnoughDay);
        AddValue();
    }

    public virtual void Setup(int _amount, Vector3 _posInstantiate, int idConfig, bool isEnoughDay)
    {
        amount = _amount;
        amountText.text = amount.ToString();
        rectTrans = gameObject.GetComponent<RectTransform>();
        rectTrans.localPosition = _posInstantiate;
        MoveAndZoomIn(isEnoughDay);
        AddValue();
    }

    public virtual void AddValue()
    {

    }

    public virtual void MoveAndZoomIn(bool isEnoughDay)
    {
        rectTrans.localScale = Vector3.zero;
        rectTrans.DOScale(Vector3.one, 1f);
        float targetX = 0f;
        if (isEnoughDay)
            targetX = 250f;

        // Rises 200 units above the start position over one second, moving to x 250 when
        // isEnoughDay is set and to x 0 otherwise.
        rectTrans.DOLocalMove(new Vector3(targetX, rectTrans.localPosition.y + 200), 1f).OnComplete(() =>
        {
            float count = 0f;
            // Tweens a throwaway counter from 0 to 2 over one second purely as a delay before
            // hiding.
            DOTween.To(() => count, x => count = x, 2f, 1f).OnComplete(() =>
            {
                Disappear();
            });
        }
        );
    }

    public void Disappear()
    {
        gameObject.SetActive(false);
    }
}
