/*
 * Moves and turns the player from keyboard and mouse input, tilts the main camera, and runs the
 * pause menu. Each frame Update either calls gaming or, while the static pause flag is set,
 * handles the menu keys P, S and E. day_light and dragon_control read the same flag to freeze time
 * and enemies, and gaming sets day_light.day_speed every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class controller : MonoBehaviour {
	//移動音效
	public AudioClip impact;
	public AudioSource RunningSource;
	public AudioSource WalkingSource;

	//動畫控制器
	private Animator animator;

	//移動速度
	public float moving_speed = 10.0f;
	public float fast_moving_speed = 50.0f;
    // 旋轉速度
    public int rotationSpeed = 50;

    //控制人物移動向量
    private Vector3 moving_vector;

	//控制顏色
	private MeshRenderer mesh_renderer;

    //控制左右轉
    public float yk;

    //控制上下
    public float ym;

    //控制移動方向
    private Vector3 move;

    // 是否暫停
    public static bool pause;

    // 暫停文字
    public GameObject text;

    // 主相機
    private Camera mainCamera;

    // Use this for initialization
    void Awake() {
	}

	void Start () {
        // 主相機
        mainCamera = Camera.main;
        animator = GetComponent<Animator>();

    }

    void suspend()
    {

    }

    void gaming()
    {
        // The speed is reset to zero each frame, so the animator stays idle unless a movement key
        // below sets it again. When several keys are held, the last one checked wins.
        animator.SetFloat("speed", 0);

        // yk is the yaw in degrees. (sin, 0, cos) is the forward direction for that yaw and (cos,
        // 0, -sin) is the right direction. Example: yk = 90 gives forward (1, 0, 0).
        double radian = System.Math.PI * this.yk/180;
        float cos = (float)System.Math.Cos(radian);
        float sin = (float)System.Math.Sin(radian);

        //---控制移動方向---//
        if (Input.GetKey (KeyCode.W)) {
            // Shift switches to the running speed and running sound. W, S, D and A each add their
            // own step, so W with D moves diagonally at about 1.41 times the speed.
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                move = new Vector3(sin, 0.0f, cos);
                animator.SetFloat("speed", fast_moving_speed);
                transform.localPosition += fast_moving_speed * Time.deltaTime * move;
                if (!RunningSource.isPlaying) RunningSource.Play();
            }
            else 
            {
                move = new Vector3(sin, 0.0f, cos);
                animator.SetFloat("speed", moving_speed);
                transform.localPosition += moving_speed * Time.deltaTime * move;
                if (!WalkingSource.isPlaying) WalkingSource.Play();
            }
             

        }
        if (Input.GetKey(KeyCode.S))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                move = new Vector3(-sin, 0.0f, -cos);
                animator.SetFloat("speed", fast_moving_speed);
                transform.localPosition += fast_moving_speed * Time.deltaTime * move;
                if (!RunningSource.isPlaying) RunningSource.Play();
            }
            else
            {
                move = new Vector3(-sin, 0.0f, -cos);
                animator.SetFloat("speed", moving_speed);
                transform.localPosition += moving_speed * Time.deltaTime * move;
                if (!WalkingSource.isPlaying) WalkingSource.Play();
            }
        }
        if (Input.GetKey(KeyCode.D))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                move = new Vector3(cos, 0.0f, -sin);
                animator.SetFloat("speed", fast_moving_speed);
                transform.localPosition += fast_moving_speed * Time.deltaTime * move;
                if (!RunningSource.isPlaying) RunningSource.Play();
            }
            else
            {
                move = new Vector3(cos, 0.0f, -sin);
                animator.SetFloat("speed", moving_speed);
                transform.localPosition += moving_speed * Time.deltaTime * move;
                if (!WalkingSource.isPlaying) WalkingSource.Play();
            }
        }
        if (Input.GetKey(KeyCode.A))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                move = new Vector3(-cos, 0.0f, sin);
                animator.SetFloat("speed", fast_moving_speed);
                transform.localPosition += fast_moving_speed * Time.deltaTime * move;
                if (!RunningSource.isPlaying) RunningSource.Play();
            } 
            else
            {
                move = new Vector3(-cos, 0.0f, sin);
                animator.SetFloat("speed", moving_speed);
                transform.localPosition += moving_speed * Time.deltaTime * move;
                if (!WalkingSource.isPlaying) WalkingSource.Play();
            }
        }

        //----控制移動視角------//
        if (Input.GetKey(KeyCode.E) || Input.GetAxis("Mouse X" )>0)
        {
            // Turning is 3 degrees per frame while E is held or the mouse moves right, and the
            // same yk also sets the movement directions above.
            yk += 3;
            transform.localRotation = Quaternion.Euler(0, yk, 0);
        }
        if (Input.GetKey(KeyCode.Q) || Input.GetAxis("Mouse X")<0)
        {
            yk -= 3;
            transform.localRotation = Quaternion.Euler(0, yk, 0);
        }
        //----控制攝影機------//
        if (Input.GetAxis("Mouse Y")< 0)
        {
            // The pitch ym stays between -90 and 90 degrees. Moving the mouse down raises it,
            // which tilts the camera to look lower, and the camera gets both the pitch and the
            // player's yaw in world space.
            if (ym < 90)
            {
                ym += 1;
            }
            mainCamera.transform.rotation = Quaternion.Euler(ym, yk, 0);
        }
        //----旋轉攝影機------//
        else if (Input.GetAxis("Mouse Y")>0)
        {
            if (ym > -90)
            {
                ym -= 1;
            }
            mainCamera.transform.rotation = Quaternion.Euler(ym, yk, 0);
        }

        // Pressing P or falling below y = -100 sets the shared pause flag and loads scene 0 on top
        // of the current scene.
        if (Input.GetKeyDown(KeyCode.P)|| transform.localPosition.y < -100)//暫停遊戲
        {
            pause = true;
            Application.LoadLevelAdditive(0);
            
        }
        if (Input.GetKey(KeyCode.K)&&Input.GetKey(KeyCode.LeftShift)) //快速轉變日夜
        {
            day_light.day_speed = 15;
        }
        else if (Input.GetKey(KeyCode.K)) //快速轉變日夜
        {
            day_light.day_speed = 5;
        }
        else
        {
            // The day speed goes back to 1 as soon as K is released, because it is set again every
            // frame.
            day_light.day_speed = 1;
        }


    }

	// Update is called once per frame
	void Update () {
        if (pause)
        {
            // The menu buttons from scene 0 are disabled, so while paused only the keys below act
            // on the menu.
            Start_Button s = FindObjectOfType<Start_Button>();
            s.enabled = false;
            Pause_Button p = FindObjectOfType<Pause_Button>();
            p.enabled = false;
            Exit_Button e = FindObjectOfType<Exit_Button>(); 
            e.enabled = false;
            if (Input.GetKeyDown(KeyCode.P))
            {
                // P removes the menu scene and resumes the game. S removes it and loads scene 1 in
                // its place, and E quits.
                Application.UnloadLevel(0);
                pause = false;
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                Application.UnloadLevel(0);
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
                pause = false;
            }
            else if (Input.GetKeyDown(KeyCode.E))
            {
                Application.Quit();
            }
        }
        else
        {
            // Movement keys are read only when the game is not paused, so S and E act on the menu
            // then instead of moving or turning the player.
            gaming();
        }

        
    }
}
