/*
 * Keeps nine UI slots and a parallel items list, where items[i] describes what sits in slots[i].
 * Start fills every entry with the database's empty item (ID -1) and builds one slot object per
 * index. AddItem either raises an existing stack's count or puts a new icon into the first empty
 * entry, and RemoveItem lowers a stack's count. SlotScript and ItemData rewrite items and move
 * icons on drag and drop, so the two lists must stay the same length and in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public ItemDatabase database;
    public List<Item> items = new List<Item>();
    public List<GameObject> slots = new List<GameObject>();
    public GameObject slot;
    public GameObject invItem;
    public GameObject invertory;
    private int slotAmount = 9;

    // Use this for initialization
    void Start()
    {
        // The database's own Start must already have filled its list, because GetItemByID(-1)
        // reads from it.
        database = gameObject.GetComponent<ItemDatabase>();
        for (int i = 0; i < slotAmount; i++)
        {
            items.Add(database.GetItemByID(-1));
            slots.Add(Instantiate(slot));
            slots[i].GetComponent<SlotScript>().slotNumber = i;
            slots[i].transform.SetParent(invertory.transform);
            // SetParent keeps world scale by default, so the scale is reset to one to undo the
            // parent canvas's scaling.
            slots[i].GetComponent<RectTransform>().transform.localScale = Vector3.one;
        }
    }

     //check for duplicate items
    private bool CheckInventory(Item item)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].ID == item.ID)
            {
                return true;
            }
        }
        return false;
    }
    public void RemoveItem(int id)
    {
        Item itemToRemove = database.GetItemByID(id);
        // Only stackable items that are already in the list are handled here, and anything else is
        // left as it is.
        if (itemToRemove.Stackable && CheckInventory(itemToRemove))
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ID == id)
                {
                    ItemData data = slots[i].transform.GetChild(0).GetComponent<ItemData>();
                    // The count never drops below zero. At zero the icon is hidden and the label
                    // cleared, but the entry in items keeps the item.
                    if(data.amount>0)data.amount--;
                    if (data.amount == 0)
                    {
                        slots[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
                        data.transform.GetChild(0).GetComponent<Text>().text = System.String.Empty;
                        
                    }
                    else
                    {
                        data.transform.GetChild(0).GetComponent<Text>().text = data.amount.ToString();
                    }
                }
            }
        }
    }
    public void AddItem(int id)
    {
        Item itemToAdd = database.GetItemByID(id);
        // A stackable item that is already present adds one to every slot holding that ID.
        // Otherwise the item takes the first entry with ID -1, and if there is none, nothing is
        // added.
        if (itemToAdd.Stackable && CheckInventory(itemToAdd))
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ID == id)
                {
                    ItemData data = slots[i].transform.GetChild(0).GetComponent<ItemData>();
                    data.amount++;
                    slots[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
                    data.transform.GetChild(0).GetComponent<Text>().text = data.amount.ToString();
                    
                }
            }
        }
        else
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ID == -1)
                {
                    items[i] = itemToAdd;
                    GameObject itemObj = Instantiate(invItem);
                    itemObj.GetComponent<ItemData>().item = itemToAdd;
                    // curSlot lets ItemData snap the icon back to this slot after a drag.
                    itemObj.GetComponent<ItemData>().curSlot = i;
                    itemObj.transform.SetParent(slots[i].transform);
                    itemObj.name = itemToAdd.Name;
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<Image>().sprite = itemToAdd.Sprite;
                    slots[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
                    break;
                }
            }
        }
    }
}
