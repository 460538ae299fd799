/*
 * Full-screen input handler for play. Presses and drags aim the shot at the pointer through
 * IngameUi and tap boss bullets under it. Release, end of drag or leaving the area return the aim
 * to the player's aim point. A press that lands on dropped items collects them instead of
 * shooting. Start caches the camera, layer masks and aim point, which the handlers use.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TapHandlerIngame : MonoBehaviour
    #region Interfaces
    , IBeginDragHandler
    , IDragHandler
    , IEndDragHandler
    , IPointerDownHandler
    , IPointerUpHandler
    , IPointerExitHandler
    #endregion
{
    Vector2 ogrinPoint;
    public RectTransform rect;
    Camera cam;
    LayerMask layerMaskItem;
    LayerMask layerMaskBullet;
    Vector3 pos;
    // Use this for initialization
    void Start ()
    {
        pos = new Vector3();
        cam = Camera.main;
        // Single-bit masks, so each overlap query sees only its own layer.
        layerMaskItem = (1 << LayerMask.NameToLayer("ItemDrop"));
        layerMaskBullet = (1 << LayerMask.NameToLayer("Bullet"));
        // The rest aim point is taken once, from the aim target's position at Start.
        ogrinPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, PlayerControl.instance.targetAimPos);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        SingletonMono<IngameUi>.instance.OnTaptoShoot(eventData.position, true);
        GetBullet(eventData);
    }
    public void OnDrag (PointerEventData eventData)
    {
        SingletonMono<IngameUi>.instance.OnTaptoShoot(eventData.position, true);
        GetBullet(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        SingletonMono<IngameUi>.instance.OnTaptoShoot(ogrinPoint, false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // A press that collects any item does not aim or tap bullets.
        if(!GetCollider(eventData))
        {
            SingletonMono<IngameUi>.instance.OnTaptoShoot(eventData.position, true);
            GetBullet(eventData);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        SingletonMono<IngameUi>.instance.OnTaptoShoot(ogrinPoint, false);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        SingletonMono<IngameUi>.instance.OnTaptoShoot(ogrinPoint, false);
    }

    public bool GetCollider(PointerEventData eventData)
    {
		// Maps the screen point to a world point on rect's plane, then looks for items within 0.3
		// units.
		RectTransformUtility.ScreenPointToWorldPointInRectangle (rect, eventData.position, cam, out pos);
        Collider2D[] collides = Physics2D.OverlapCircleAll(new Vector2 (pos.x, pos.y), 0.3f, layerMaskItem);
        if(collides.Length > 0)
        {
            foreach(var item in collides)
            {
                // Every item within range is collected by the same press.
                item.transform.GetComponent<ItemController>().Collect();
            }
            return true;
        }
        return false;
    }
    public void GetBullet(PointerEventData eventData)
    {
        // Bullet taps are ignored until the player has started.
        if(PlayerControl.instance.isStart)
        {
            RectTransformUtility.ScreenPointToWorldPointInRectangle (rect, eventData.position, cam, out pos);
            // Uses half the item radius, so a bullet must be nearly under the pointer to be
            // tapped.
            Collider2D[] collides = Physics2D.OverlapCircleAll(new Vector2 (pos.x, pos.y), 0.15f, layerMaskBullet);
            if(collides.Length > 0)
            {
                foreach(var bullet in collides)
                {
                    bullet.transform.GetComponent<BulletBoss>().OnTap();
                }
            }
        }
    }
}
