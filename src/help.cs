/*
 * Shows a centered, draggable immediate-mode window listing the game's controls. Calling window
 * opens it and restarts a fade-in, and its confirm button closes it.
 */
using UnityEngine;

public class help : MonoBehaviour {

    // 守窗口的位置和宽高
    private Rect windowRect;

    //窗体宽度
    public int windowWidth=1000;
    //窗体高度
    public int windowHight =300;
    //用来判断窗体弹出的标记
    private int windowSwitch ;   
    //这里设置GUI的透明度，用以实现窗体透明渐变弹出
    private float alpha;
	
    void Start () {
        //把窗体居中显示
        windowRect = new Rect((Screen.width - windowWidth) / 2,(Screen.height - windowHight) / 2,windowWidth, windowHight);
    }
    /*
     * 这里改变Gui的透明度，从0到1；
     * */
    void GUIAlphaColor_0_To_1(){
        if(alpha < 1){
            // Alpha grows by Time.deltaTime on each OnGUI call, and Unity calls OnGUI for more
            // than one event per frame, so the fade can finish in under a second.
            alpha += Time.deltaTime;
            GUI.color = new Color(1,1,1,alpha); 
        }
    }
	/*
	 * 把windowSwitch设为1让窗体弹出，并且把窗体透明度重置为0；
	 * */
    public void window(){
        windowSwitch = 1;
        alpha = 0;
    }
    void OnGUI(){
        if(windowSwitch == 1){
            GUIAlphaColor_0_To_1();
            // Storing the returned rectangle keeps the window where the user dragged it.
            windowRect = GUI.Window(0,windowRect, QuitWindow,"操作說明"); 
        }
    }
    void QuitWindow(int windowID){
        GUIStyle myStyle = new GUIStyle();
        myStyle.alignment = TextAnchor.MiddleLeft;
        myStyle.fontSize = 18;
        GUI.Label(new Rect(80, 30, 800, 250), "1、WASD控制人物移動，加shift可奔跑，空白鍵可跳躍\r\n"+
          "2、Y播放bgm、T暫停bgm，U切換bgm\r\n"+
          "3、左鍵可收集物品、消除怪物，想要產生inventory內的物品要先點選inventory內該物品再點右鍵\r\n" +
          "4、按c可切換視角(3段式)\r\n"+
          "5、q鍵、e鍵可以做人物旋轉\r\n"+
          "6、k鍵加速日夜轉換，搭配shift會更加快速\r\n" +
          "7、p鍵回選單\r\n" +
          "\r\n" + "注意事項："+
            "只有一開始的選單是用點擊的，後面出現的選單要用按鍵，開始是S，暫停或繼續是P，結束是E"
          , myStyle);
        if(GUI.Button(new Rect(400,270,200,20),"確認")){
            windowSwitch = 0;
        }
        // DragWindow is called after the button so the drag area does not take the button's
        // clicks.
        GUI.DragWindow();
    }
    // Update is called once per frame
    void Update () {
		
	}
}
