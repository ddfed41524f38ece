using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Application.Quit has no effect in the editor, so the log line is the only visible sign there.
/// </summary>
public class Exit_Button : MonoBehaviour, IPointerClickHandler { //Quit the application when clicking the picture.
    public void OnPointerClick(PointerEventData e) {
        Debug.Log("quit");
        Application.Quit();
    }
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
