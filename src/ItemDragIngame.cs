/*
 * Drag button for one explosive in the in-game UI. SetExplosive must come before Setup, which
 * records the handle's rest position, loads the icon named by the config record and shows the
 * current amount. While dragging, the handle follows the pointer and is tinted by whether it is
 * above or below its parent's origin. Releasing below that origin spawns the explosive under the
 * handle and raises DragItemEvent. The handle then goes back to its rest position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public delegate void DragItemHandler();

public class ItemDragIngame : MonoBehaviour
{

    public Transform dragObject;
    public Image itemImage;
    public Text amountText;

    private Image dragImage;
    private Vector3 startPos;
    private ExplosiveBehaviour explosive;
    int amount;
    public int Amount
    {
        get{
            return amount;
        } 
        set{
            amount = value;
            amountText.text = amount.ToString();
            // A zero amount hides the handle so it can't be dragged, and dims the icon to half
            // alpha.
            dragObject.gameObject.SetActive(amount > 0);
            if(amount > 0)
                itemImage.color = Color.white;
            else
                itemImage.color = new Color(1, 1, 1, 0.5f);
        } 
    }

    public event DragItemHandler DragItemEvent;

    public void SetExplosive(ExplosiveBehaviour _explosive)
    {
        explosive = _explosive;
    }
    public void Setup()
    {
        startPos = dragObject.localPosition;
        dragImage = dragObject.GetComponent<Image>();

        var record = ConfigManager.configExplosive.GetRecord(explosive.explosionID);
        itemImage.sprite = Resources.Load<Sprite>("image/Explosion/" + record.name);
        dragImage.sprite = itemImage.sprite;
        Amount = explosive.amount;
    }

    public void OnBeginDrag()
    {
        dragImage.sprite = itemImage.sprite;
        dragImage.color = new Color(1, 1, 0.5f, 0.5f);
        dragImage.transform.localScale = new Vector3(2, 2, 2);
    }
    public void OnDrag()
    {
        dragObject.position = Input.mousePosition;
        // Local y below zero marks a valid drop area, shown by a brighter tint.
        if(dragObject.localPosition.y >= 0)
        {
            dragImage.color = new Color(1, 1, 0.5f, 0.5f);
        }
        else if(dragObject.localPosition.y < 0)
        {
            dragImage.color = new Color(1, 1, 1, 0.8f);
        }
    }
    public void OnEndDrag()
    {
        // A release at or above the origin spawns nothing and raises no event.
        if(dragObject.localPosition.y < 0)
        {
            explosive.OnSpawn(Camera.main.ScreenToWorldPoint(dragObject.position));
            if(DragItemEvent != null)
                DragItemEvent();
        }
        // Alpha 0 hides the handle after every release, whether or not anything was spawned.
        dragImage.color = new Color(1, 1, 1, 0);
        dragObject.localPosition = startPos;
    }

    
}
