/*
 * Drives one dragon enemy. Each unpaused frame it recounts the player's hearts, then, depending on
 * its distance to the player, it idles, turns and walks toward the player, or attacks. The dragon
 * is destroyed as soon as day_light reports daytime.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class dragon_control : MonoBehaviour {

    // Animator
    private Animator animator;

    // 目前與玩家距離
    private float dist;

    // 移動速度
    public float moving_speed = 0.02f;

    // 玩家物件
    private GameObject playerObj;

    // player元素
    private GameObject heart;

    // 受傷計時器
    private float attack_time = 0;

    // 目前生命
    private int life = -1;

    // 取得Animator
    void Start () {
        animator = GetComponent<Animator>();
        playerObj = GameObject.Find("Viking_Sword");
        heart = GameObject.Find("blood");
    }

    void update_life()
    {
        // life ends up as the number of enabled heart images minus one, which is the index of the
        // heart the next hit hides. Example: five enabled hearts give 4, so child 4 goes dark
        // first. With no hearts left, the shared pause flag is set and the menu scene is loaded.
        life = -1;
        for (int i = 0; i < heart.transform.childCount; i++)
        {
            if (heart.transform.GetChild(i).GetComponent<Image>().enabled)
            {
                life += 1;
            }
        }
        if (life == -1)
        {
            controller.pause = true;
            Application.LoadLevelAdditive(0);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!controller.pause)
        {
            update_life();
            // 取消攻擊動作
            animator.SetBool("close to player", false);

            // 玩家與此物件之距離
            dist = Vector3.Distance(playerObj.transform.position, transform.position);

            //---是白天就銷毀---//
            if (day_light.daytime)
            {
                Destroy(this.gameObject);
            }

            //---距離大於20時---//
            else if (dist > 20)
            {
                animator.SetFloat("speed", 0);
            }

            //---距離3~20之間---//
            else if (dist > 3)
            {
                // Atan2 of the x and z differences gives the yaw in degrees that faces the player,
                // using the same convention as controller.
                float facing_dir = Mathf.Atan2(playerObj.transform.position.x - transform.position.x, playerObj.transform.position.z - transform.position.z) / Mathf.PI * 180;
                Debug.Log(facing_dir);

                //要只修改y軸得角度，就指定localRotation，如果改transform.rotation的話x或z軸就會隨者Y的轉動而有不一樣的角度
                transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, facing_dir, transform.localEulerAngles.z);

                animator.SetFloat("speed", 10);
                Vector3 move = new Vector3(playerObj.transform.position.x - transform.position.x, playerObj.transform.position.y - transform.position.y, playerObj.transform.position.z - transform.position.z);
                // The step scales with the full offset, height included, so the dragon slows as it
                // gets closer. At distance 20 it moves 0.4 units per second, and at distance 3
                // only 0.06.
                transform.position += moving_speed * Time.deltaTime * move;


            }

            //---距離小於3時---//
            else
            {
                // The timer hides one heart each time it passes one second, and it keeps its value
                // when the dragon leaves attack range.
                attack_time += Time.deltaTime;
                if (attack_time > 1)
                {
                    heart.transform.GetChild(life).GetComponent<Image>().enabled = false;

                    attack_time = 0;
                }
                animator.SetBool("close to player", true);
            }
        }
		



	}
	
}
