/*
 * Closing destroys the object and then invokes the callback. With a delay of 0 or less no timer is
 * set, so only a click closes the window; with a delay of 2 it closes after 2 seconds unless
 * clicked first.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 提示消息窗口: 到时或点击后关闭, 然后回调
/// </summary>
public class MessageDlg : MonoBehaviour, IPointerClickHandler
{
    private Action closeCallback;

    public void Show(float delay, Action callback)
    {
        closeCallback = callback;
        if (delay > 0)
        {
            Invoke("Close", delay);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Close();
    }

    private void Close()
    {
        Destroy(gameObject);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }
}
