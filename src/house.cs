using UnityEngine;

/// <summary>
/// Trigger entries are received, but nothing is done with them.
/// </summary>
public class house : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        
    }
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {

    }
}
