using UnityEngine;

public class perspective : MonoBehaviour {
    public bool self;
    private int choice;

    // Use this for initialization
    void Start() {
        // choice starts at 0, so this start position must match the one restored when choice
        // returns to 0.
        transform.localPosition = new Vector3(0f, 10f, -23f); //Startup position for the camera (saw item in the sky).
    }

    // Update is called once per frame
    void Update() {
        // C cycles choice 0, 1, 2 and back to 0; else-if makes one press advance only one step.
        if (Input.GetKeyDown(KeyCode.C) && choice==0) { //Change to the second perspective (viking).
            transform.localPosition = new Vector3(0f, 1.2f, 0.4f);
            choice++;
        } else if (Input.GetKeyDown(KeyCode.C) && choice == 1) { //Change to the third perspective (bird).
            transform.localPosition = new Vector3(0f, 3f, -5f);
            choice++;
        } else if(Input.GetKeyDown(KeyCode.C) && choice == 2) { //Change back to the first perspective (saw).
            transform.localPosition = new Vector3(0f, 10f, -23f);
            choice = 0;
        }
    }
}
