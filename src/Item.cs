/*
 * Serializable record of one item type. Its sprite is loaded by slug from the UI folder under
 * Resources when the item is constructed.
 */
using UnityEngine;

[System.Serializable]
public class Item {
    public int ID;
    public string Name;
    public bool Stackable = false;
    public string Slug;
    public Sprite Sprite;
    public Item(int id, string name, bool stackable, string slug)
    {
        this.ID = id;
        this.Name = name;
        this.Stackable = stackable;
        this.Slug = slug;
        this.Sprite = Resources.Load<Sprite>("UI/" + slug);
    }
}
