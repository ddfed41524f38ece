/*
 * Plays background music through this object's AudioSource under key control. Y pauses or resumes,
 * T stops, and U switches between the two clips and starts the new one.
 */
using UnityEngine;

public class audio : MonoBehaviour {
    private AudioSource bgm;
    [SerializeField]
    private AudioClip clip1;
    [SerializeField]
    private AudioClip clip2; 

    /// <summary>
    /// Records which of the two clips is assigned, so U always switches to the other one.
    /// </summary>
    private bool is_clip1 = true;

    // Use this for initialization
    void Start () {

        bgm = GetComponent<AudioSource> ();

        bgm.clip = clip1;

        bgm.Stop (); //  一開始先停止音樂
    }

    // Update is called once per frame
    void Update () {

        //---播放(暫停)背景音樂---//
        if (Input.GetKeyDown (KeyCode.Y)) {

            if (bgm.isPlaying) {

                bgm.Pause ();

            } else {

                // Play after Pause resumes from the paused point, while after a T stop it starts
                // from the beginning.
                bgm.Play ();
            }
        }

        //---停止背景音樂---//
        if (Input.GetKeyDown (KeyCode.T)) {

            bgm.Stop();
        }

        //--切換背景音樂---//
        if (Input.GetKeyDown (KeyCode.U)) {

            if (bgm.isPlaying) {

                bgm.Stop ();

            }

            if (is_clip1) {

                bgm.clip = clip2;

                bgm.Play ();

                is_clip1 = false;

            } else {
                
                bgm.clip = clip1;

                bgm.Play ();

                is_clip1 = true;
            }
        }
    }
}
