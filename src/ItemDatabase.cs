/*
 * Builds a fixed list of items in Start and looks them up by ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDatabase : MonoBehaviour {
    public List<Item> itemDatabase = new List<Item>();
	// Use this for initialization
	void Start () {
        GetDatabase();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void GetDatabase()
    {
        itemDatabase.Add( new Item(-1,"Empty",false,"empty"));
        itemDatabase.Add(new Item(0, "Dirt", true, "dirt"));
        itemDatabase.Add(new Item(1, "Stone", true, "stone"));
        itemDatabase.Add(new Item(2, "Gold_ore", true, "gold_ore"));
    }
    public Item GetItemByID(int id)
    {
        for(int i = 0; i < itemDatabase.Count; i++)
        {
            if(itemDatabase[i].ID == id)
            {
                return itemDatabase[i];
            }
        }
        // Unknown IDs fall back to the first entry, which GetDatabase fills with the empty item
        // (ID -1).
        return itemDatabase[0];
    }
}
