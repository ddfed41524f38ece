/*
 * Spawns one dragon at start and a new wave at the start of each night.
 */
using UnityEngine;

public class enemy_spawner : MonoBehaviour {

	// 利用Prefab實例化以便生成新物件
	public Transform dragon;

	// 是否進入下一波
	private bool generate;

    // 物件平均生成
    private System.Random crandom = new System.Random(System.Guid.NewGuid().GetHashCode());
    // Use this for initialization
    void Start () {
		Transform staticDragon = Instantiate(dragon);
		staticDragon.parent = transform;
        staticDragon.position = new Vector3(3, 5, 5);

    }
	
	// 以下方式生成新的敵人物件
	void Update () {
		if (!day_light.daytime)
		{
			if (generate)
			{
				for (int i = 0; i < crandom.Next(5, 10); i++)
		        {
			        Transform staticDragon = Instantiate(dragon);
			        staticDragon.parent = transform;
					staticDragon.position = new Vector3(crandom.Next(-37, 14), 5, crandom.Next(-8, 40));
		        }
			}
			// generate starts false and only daytime frames set it true, so a wave comes once per
			// night and never before the first day. The loop draws a new bound on each pass, which
			// gives 5 to 9 dragons.
			generate = false;
		}
		else 
		{
			generate = true;
		}
	}
}
