/*
 * On Awake, keeps the app running in the background with the screen never sleeping, sets
 * landscape-left orientation, and makes the attached CanvasScaler match screen height only.
 */
using UnityEngine;

public class Art_FitCanvas : MonoBehaviour
{
    private void Awake()
    {
        //切换后台，游戏正常运行
        Application.runInBackground = true;
        //防止手机待机，游戏无法运行
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //游戏运行时，屏幕方向旋转(单独适配)
        SysInfo.SetScreenOrientation(ScreenOrientation.LandscapeLeft);
        GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
    }
}
