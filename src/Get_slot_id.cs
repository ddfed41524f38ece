/*
 * Reads the inventory entry behind whichever UI object the EventSystem has selected, and copies
 * its item ID or stack amount into public fields for other code to read. Both methods look only at
 * the selected object's first child and its ItemData. When that object has no child or the item's
 * name is null, the earlier value is kept.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Get_slot_id : MonoBehaviour {
    public int id;
    public int amount;
    // Use this for initialization
    void Start () {
	
	}
	
	public void Find_id(){
        if (EventSystem.current.currentSelectedGameObject.transform.childCount > 0 &&
            EventSystem.current.currentSelectedGameObject.transform.GetChild(0).
            GetComponent<ItemData>().item.Name != null)
        {
            id = EventSystem.current.currentSelectedGameObject.transform.GetChild(0).
            GetComponent<ItemData>().item.ID;
        }
    }

    public void Find_amount(){
        if (EventSystem.current.currentSelectedGameObject.transform.childCount > 0 &&
            EventSystem.current.currentSelectedGameObject.transform.GetChild(0).
            GetComponent<ItemData>().item.Name != null)
        {
            amount = EventSystem.current.currentSelectedGameObject.transform.GetChild(0).
            GetComponent<ItemData>().amount;
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
