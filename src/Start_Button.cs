using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Start_Button : MonoBehaviour, IPointerClickHandler { //Change the scene when clicking the picture.
    public void OnPointerClick(PointerEventData e) {
        // Needs a scene at build index 1 in the build settings.
        SceneManager.LoadScene(1);
    }
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
