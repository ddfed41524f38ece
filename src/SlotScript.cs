/*
 * Handles drops onto one inventory slot and keeps Inventory.items in step with where the icons
 * actually are.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotScript : MonoBehaviour, IDropHandler {
    Inventory inv;
    public int slotNumber;
    public string itemName;
	// Use this for initialization
	void Start () {
        inv = GameObject.FindGameObjectWithTag("InventoryManager").GetComponent<Inventory>();
    }
	
	// Update is called once per frame
	void Update () {
        itemName = inv.items[slotNumber].Name;
	}
    public void OnDrop(PointerEventData eventData)
    {
        ItemData droppedItem = eventData.pointerDrag.GetComponent<ItemData>();
        // Empty target: the old entry becomes empty and this slot takes the item, then
        // ItemData.OnEndDrag moves the icon here using the new curSlot. Example: a drop from slot
        // 2 onto empty slot 5 leaves items[2] empty and items[5] holding the item.
        if (inv.items[slotNumber].ID == -1)
        {
            inv.items[droppedItem.curSlot] = inv.database.GetItemByID(-1);
            inv.items[slotNumber] = droppedItem.item;
            droppedItem.curSlot = slotNumber;
        }
        else if (droppedItem.curSlot != slotNumber)
        {
            // Occupied target: the icon already here moves to the dropped item's old slot and the
            // two entries swap. Dropping an item on its own slot does nothing.
            Transform item = this.transform.GetChild(0);
            item.GetComponent<ItemData>().curSlot = droppedItem.curSlot;
            item.transform.SetParent(inv.slots[droppedItem.curSlot].transform);
            item.transform.position = inv.slots[droppedItem.curSlot].transform.position;
            inv.items[droppedItem.curSlot] = item.GetComponent<ItemData>().item;
            inv.items[slotNumber] = droppedItem.item;
            droppedItem.curSlot = slotNumber;
            droppedItem.transform.SetParent(this.transform);
            droppedItem.transform.position = this.transform.position;
        }
    }
}
