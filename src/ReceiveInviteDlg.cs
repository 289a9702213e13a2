using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收到邀请的对话框: 显示邀请消息, 接受则加入房间
/// </summary>
public class ReceiveInviteDlg : MonoBehaviour
{
    [SerializeField]
    private Text textMessage;

    private string password;
    private int gameid;
    private int roomid;
    private int inviteid;

    public static ReceiveInviteDlg CreatHallReceiveInviteDlg(GameObject prefab, string alert, string password, int gameid, int roomid, int inviteid)
    {
        GameObject go = Instantiate(prefab);
        go.name = "ReceiveInviteDlg";
        go.SetActive(true);
        ReceiveInviteDlg dlg = go.GetComponent<ReceiveInviteDlg>();
        dlg.textMessage.text = alert;
        dlg.password = password;
        dlg.gameid = gameid;
        dlg.roomid = roomid;
        dlg.inviteid = inviteid;
        return dlg;
    }

    public void OnClick_Accept()
    {
        NetManager.Instance().JumpIntoRoomForNormalMode(gameid, roomid, password);
        Destroy(gameObject);
    }

    public void OnClick_Refuse()
    {
        Destroy(gameObject);
    }
}
