/*
 * Login-scene singleton that anchors dialogs: invite dialogs go under the pop-up window, and login
 * dialogs go under a panel given by the caller. Start replays an invite notification or link that
 * was saved in user data before this scene loaded, by handing it to SplashCtrl.
 */
using UnityEngine;

/// <summary>
/// 登录场景的UI根: 主面板和弹出窗口, 以及在其中打开的对话框
/// </summary>
public class UIRootManager : MonoBehaviour
{
    public static UIRootManager Instance { get; private set; }

    public Transform transMainPanel;            // 主面板
    [SerializeField]
    private Transform transPopWindow;          // 弹出窗口
    [SerializeField]
    private GameObject receiveInviteDlgPrefab;
    [SerializeField]
    private GameObject loginDlgPrefab;

    private void Awake()
    {
        Instance = this;
    }

    //处理在Splash或未登录时保存的邀请通知和邀请链接
    private void Start()
    {
        UserData userData = NetManager.Instance().userData;
        // Checked separately, so a push and a link can both be handled in the same Start.
        if (userData.pushData != null)
        {
            SplashCtrl.HandlePushData(userData.pushData);
        }
        if (userData.mobLinkScene != null)
        {
            SplashCtrl.ReceiveMobLinkInvite(userData.mobLinkScene);
        }
    }

    //收到邀请: 在弹出窗口中打开邀请对话框
    public void CreatReceiveInviteDlg(string alert, string password, int gameid, int roomid, int inviteid)
    {
        ReceiveInviteDlg dlg = ReceiveInviteDlg.CreatHallReceiveInviteDlg(receiveInviteDlgPrefab, alert, password, gameid, roomid, inviteid);
        // worldPositionStays false keeps the prefab's local layout inside the pop-up window.
        dlg.transform.SetParent(transPopWindow, false);
    }

    //打开登录对话框, 放在transToken面板上
    public void CreatLogin(Transform transToken)
    {
        // Parented at creation, renamed to drop the (Clone) suffix, and activated in case the
        // prefab is stored inactive.
        GameObject dlg = Instantiate(loginDlgPrefab, transToken);
        dlg.name = "LoginDlg";
        dlg.SetActive(true);
    }
}
