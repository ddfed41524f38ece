using UnityEngine;

/// <summary>
/// Keeps this object on the player's position every frame.
/// </summary>
public class flashlight : MonoBehaviour {

    // 玩家物件
    private GameObject playerObj;

	// Use this for initialization
	void Start () {
        playerObj = GameObject.Find("Viking_Sword");
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = playerObj.transform.position;
    }
}
