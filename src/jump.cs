/*
 * Makes the player jump with an upward impulse when Space is pressed while touching an object
 * tagged ground.
 */
using UnityEngine;

public class jump : MonoBehaviour {


    //跳躍音效
    public AudioSource JumpingSource;

	//Rigidbody
	private Rigidbody rb;

	//控制是否在地板上
	private bool on_ground;
    

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
	}
	
	void OnCollisionEnter(Collision c) { //當碰撞發生時此function被呼叫   
		if (c.transform.tag == "ground") {
			on_ground = true;
		}
	}
	void OnCollisionStay(Collision c) { //當碰撞持續時此function被呼叫
		if (c.transform.tag == "ground"){
		}
	}
    // Update is called once per frame
    void Update () { 
        //當空白鍵被按下時跳躍性質為Impulse
        if (Input.GetKeyDown(KeyCode.Space) && on_ground){
			Debug.Log("JUMP ");
            // Clearing the flag first blocks a second jump in the air until the next contact with
            // the ground. The flag starts false, so there is no jump before the first landing.
            on_ground = false;
            transform.localScale = Vector3.one;
            rb.AddForce (new Vector3(0, 10.0f, 0), ForceMode.Impulse);
            if (!JumpingSource.isPlaying) JumpingSource.Play();
        }

	}
}
