using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Breaks blocks on left click and places the selected block on right click; does nothing while
/// controller.pause is true.
/// </summary>
public class mouse_control : MonoBehaviour {
    public GameObject dirt;
    public GameObject stone;
    public GameObject gold_ore;
    private AudioSource audioSource; //since the Audio source is disable, it is better to get the reference to it from the start.
    public GameObject get_id;
    private int amount;
    private int id;
    private GameObject block;
    private Inventory inv; //Reference for inventory manager
    public List<GameObject> slots = new List<GameObject>(); //Instantiated list to reference the items in the inventory.
    // Use this for initialization
    void Start() {
        audioSource = GetComponent<AudioSource>(); //audioSource is the AudioSurce of the player.
        inv = GameObject.FindGameObjectWithTag("InventoryManager").GetComponent<Inventory>(); //Reference the inventory manager script through the inventory manager tag.
        // Shares the inventory manager's list, so slot changes made by the manager are seen here
        // without copying.
        slots = inv.slots; //Get the list of slots from the inventroy manager.
    }

    // Update is called once per frame
    void Update() {
        if (controller.pause == false) {
            if (Input.GetMouseButtonDown(0)) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)) {
                    // Any other hit object is destroyed even when its tag adds nothing to the
                    // inventory.
                    if (hit.transform.name != "Viking_Sword" && hit.transform.tag != "ground") { //If the user clicks the sword while performing an hit we do no breake blocks or add items.
                        audioSource.Play();
                        if (hit.transform.tag == "dirt") {
                            inv.AddItem(0); //Add one Dirt item to the inventory.
                        } else if (hit.transform.tag == "stone") {
                            inv.AddItem(1); //Add one Stone item to the inventory.
                        } else if (hit.transform.tag == "gold_ore") {
                            inv.AddItem(2); //Add one Gold ore item to the inventory.
                        }
                        Destroy(hit.collider.gameObject);
                    }
                }
            }

            if (Input.GetMouseButtonDown(1)) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)) {
                    id = get_id.GetComponent<Get_slot_id>().id; //Get the slot unique id number to see which slot is currently choice.
                    // Assumes at least nine slots; fewer makes the index throw. Only the first
                    // slot holding this ID is read; with none, amount stays 0 and nothing is placed.
                    amount = 0;
                    for (int i = 0; i < 9; i++) { //Go throgh the slots and check if the slot has item.
                        if (slots[i].transform.childCount > 0) {
                            if (id == slots[i].transform.GetChild(0).GetComponent<ItemData>().item.ID) { //Found a slot whith udentical ID number.
                                amount = slots[i].transform.GetChild(0).GetComponent<ItemData>().amount; //If a match is found, get the amount oh the item in the slot.
                                break;
                            }
                        }
                    }
                    // Item IDs 0, 1 and 2 map to dirt, stone and gold ore, matching the AddItem
                    // calls above.
                    if (id == 0 && amount > 0) {  //If the slot choice is dirt.
                        block = Instantiate(dirt); //Copy the Dirt object as a Block.
                        // Floor snaps the hit to the unit grid, then half the scale centres the
                        // block; e.g. hit (3.7, 0.2, -1.4) with scale 1 gives (3.5, 1.0, -1.5).
                        block.transform.position = new Vector3( //Set the block is half point in the normal towards the ground.
                            Mathf.Floor(hit.point.x) + block.transform.localScale.x / 2,
                            Mathf.Floor(hit.point.y) + block.transform.localScale.y / 2 + 0.5f,
                            Mathf.Floor(hit.point.z) + block.transform.localScale.z / 2
                            );
                        inv.RemoveItem(id); //Remove the item from the inventory.
                    } else if (id == 1 && amount > 0) {  //If the slot choice is stone.
                        block = Instantiate(stone); //Copy the Stone object as a Block.
                        block.transform.position = new Vector3( //Set the block is half point in the normal towards the ground.
                            Mathf.Floor(hit.point.x) + block.transform.localScale.x / 2,
                            Mathf.Floor(hit.point.y) + block.transform.localScale.y / 2 + 0.5f,
                            Mathf.Floor(hit.point.z) + block.transform.localScale.z / 2
                            );
                        inv.RemoveItem(id); //Remove the item from the inventory.
                    } else if (id == 2 && amount > 0) {  //If the slot choice is gold ore.
                        block = Instantiate(gold_ore); //Copy the Gold ore object as a Block.
                        block.transform.position = new Vector3( //Set the block is half point in the normal towards the ground.
                            Mathf.Floor(hit.point.x) + block.transform.localScale.x / 2,
                            Mathf.Floor(hit.point.y) + block.transform.localScale.y / 2 + 0.5f,
                            Mathf.Floor(hit.point.z) + block.transform.localScale.z / 2
                            );
                        inv.RemoveItem(id); //Remove the item from the inventory.
                    }
                }
            }
        }
    }
}
