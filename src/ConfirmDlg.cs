/*
 * Builds confirmation popups for push notifications entirely in code: a canvas, a text and one or
 * two buttons. The room push joins the given room on sure. The report notice gets only a sure
 * button and no callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 推送的确认对话框: 显示推送的消息; 确定后回调并关闭, 取消只关闭
/// </summary>
public class ConfirmDlg : MonoBehaviour
{
    private Action sureCallback;

    //房间已开启: 确定则加入房间
    public static void CreatePushConfirmDlg(PushData pushData)
    {
        // gameid and roomid arrive as strings and are parsed inside the callback, so a bad value
        // throws when sure is clicked, not when the popup opens.
        Create(pushData.alert, true, delegate ()
        {
            NetManager.Instance().JumpIntoRoomForNormalMode(int.Parse(pushData.gameid), int.Parse(pushData.roomid), pushData.password);
        });
    }

    //消除不良举报的通知
    public static void CreatePushReportConfirmDlg(PushData pushData)
    {
        Create(pushData.reportTxt, false, null);
    }

    private static void Create(string message, bool withCancel, Action callback)
    {
        GameObject go = new GameObject("ConfirmDlg", typeof(RectTransform));
        go.AddComponent<Canvas>();
        ConfirmDlg dlg = go.AddComponent<ConfirmDlg>();
        dlg.sureCallback = callback;
        Text text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
        text.transform.SetParent(go.transform, false);
        text.text = message;
        // The sure button is always added; the cancel button only when withCancel is true.
        dlg.AddButton("ButtonSure").onClick.AddListener(dlg.OnClick_Sure);
        if (withCancel)
        {
            dlg.AddButton("ButtonCancel").onClick.AddListener(dlg.OnClick_Cancel);
        }
    }

    private Button AddButton(string buttonName)
    {
        GameObject go = new GameObject(buttonName, typeof(RectTransform));
        // worldPositionStays false keeps the button's local layout under the dialog.
        go.transform.SetParent(transform, false);
        return go.AddComponent<Button>();
    }

    private void OnClick_Sure()
    {
        // Destroy takes effect at the end of the frame, so the callback below still runs on this
        // component.
        Destroy(gameObject);
        if (sureCallback != null)
        {
            sureCallback();
        }
    }

    private void OnClick_Cancel()
    {
        Destroy(gameObject);
    }
}
