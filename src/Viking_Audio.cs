using UnityEngine;

public class Viking_Audio : MonoBehaviour {
    public AudioSource WalkingSource; //Audio source for walking.
    public AudioSource RunningSource; //Audio source for running.
    public AudioSource JumpingSource; //Audio source for jumping.
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Movement keys take priority; the jump sound plays only while no movement key is held.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) {
            if (Input.GetKey(KeyCode.LeftShift)) {
                if (!RunningSource.isPlaying) RunningSource.Play();
            } else {
                if (!WalkingSource.isPlaying) WalkingSource.Play();
            }
        } else if (Input.GetKey(KeyCode.Space)) {
            if (!JumpingSource.isPlaying) JumpingSource.Play();
        }
    }
}
