using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class background : MonoBehaviour {
    private bool isBlack;
    private Image background_img;
    // Use this for initialization
    void Start() {
        background_img = GetComponent<Image>(); //Get the reference to the background image.
    }

    public void Change_color() {
        // isBlack starts false, so the first call turns the image black.
        if (isBlack) {
            // Color takes 0 to 1 components, so 255 and 100 are clamped to full white and full
            // alpha.
            background_img.color = new Color(255f, 255f, 255f, 100f); //White color.
            isBlack = false;
        } else {
            background_img.color = new Color(0f, 0f, 0f, 100f); //Black color.
            isBlack = true;
        }
    }
    // Update is called once per frame
    void Update() {
    }
}
