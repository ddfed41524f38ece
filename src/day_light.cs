/*
 * Moves this object along a circle of radius 2000 around its parent to act as the sun, making one
 * circle every day_time seconds scaled by the static day_speed. It also publishes whether it is
 * day in the static daytime flag. Time stands still while controller.pause is set.
 */
using UnityEngine;

public class day_light : MonoBehaviour {
    // 一天時間
    public float day_time = 100000;

    //  判斷是白天或黑夜
    public static bool daytime;
    public static int day_speed = 1;
    // 目前時間
    private float nowtime;
    //每一幀走過的夾角
    private float angle;

    // 太陽半徑
    private int length = 2000; 

	// Use this for initialization
	void Start () {
        // localPosition是相對於他的父物件的座標，這行指令的目的是將太陽設置在球的正上方
        transform.localPosition = new Vector3(0, 0, -length);
	}
	
	// Update is called once per frame
	void Update () {
        //有打開pause時時候時間不前進
        if (!controller.pause)
        {
            // 持續增加的時間
            nowtime += Time.deltaTime * day_speed;

            // 如果nowtime超過一天就減一天
            if (nowtime > day_time)
            {
                // Subtracting one day, rather than resetting to zero, keeps the leftover time when
                // a frame overshoots the end of the day.
                nowtime -= day_time;
            }
            //一天的角度換算成弧度，然後一幀前進的角度
            angle = Mathf.PI * nowtime / day_time * 2;

            // At a quarter of day_time the angle is 90 degrees and the sun sits straight above at
            // (0, 2000, 0). daytime holds for the first half of each cycle, while the sun is above
            // its parent.
            transform.localPosition = new Vector3(0, length * (float)System.Math.Sin(angle), length * (float)System.Math.Cos(angle));

            // 這條指令讓太陽一直對著家的方向
            transform.localRotation = Quaternion.Euler(180 - nowtime / day_time * 360, 0, 0);

            // 當太陽在地平線上面的時候是白天
            if (180 - nowtime / day_time * 360 > 0)
            {
                daytime = true;
                
            }
            else
            {
                daytime = false;
            }
        }
        


    }
	
}
