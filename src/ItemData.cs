/*
 * Lets an inventory icon follow the pointer and puts it back under the slot recorded in curSlot
 * when the drag ends. Unity sends OnDrop to the slot under the pointer before OnEndDrag, so
 * SlotScript can change curSlot first and the icon then lands in its new slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemData : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Inventory inv;
    public Item item;
    public int amount;
    public int curSlot;
    // Use this for initialization
    void Start()
    {
        inv = GameObject.FindGameObjectWithTag("InventoryManager").GetComponent<Inventory>();
        transform.position = inv.slots[curSlot].transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (item.ID != -1)
        {
            transform.SetParent(transform.parent.parent.parent);
            // With raycast blocking off, the pointer reaches the slot underneath, so that slot
            // receives the drop.
            gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            transform.position = eventData.position;
        }
        Debug.Log("begindrag");
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (item.ID != -1) transform.position = eventData.position;
        Debug.Log("drag");
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        transform.SetParent(inv.slots[curSlot].transform);
        transform.position = inv.slots[curSlot].transform.position;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Debug.Log("enddrag");
    }
}
