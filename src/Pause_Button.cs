using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Pause_Button : MonoBehaviour, IPointerClickHandler { //Unload the first scene when clicking the picture.
    public void OnPointerClick(PointerEventData e) {
        // Unloads the scene at build index 0.
        Application.UnloadLevel(0);
    }
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
