using UnityEngine;

public class trigger : MonoBehaviour {
    public GameObject player;
    // Use this for initialization
    void Start() {
        // Both objects need a BoxCollider, and player must be assigned before Start.
        Physics.IgnoreCollision(GetComponent<BoxCollider>(), player.GetComponent<BoxCollider>());
    }

    // Update is called once per frame
    void Update() {
    }
}
