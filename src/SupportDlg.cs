/*
 * Lists VIP packages and pays for a chosen one through Alipay or WeChat Pay. Start asks the server
 * for VIP info, and UpdateVIPList rebuilds one item per package; clicking an item opens a tip with
 * two pay buttons. A pay button sends an order request and records the channel in payType. When
 * the order succeeds, CreateVIPPayOrderServiceSuccess passes the order string to the matching SDK,
 * whose callback reports the result, reloads user info on success and removes the tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLPay;

public class SupportDlg : MonoBehaviour
{
    [Space]
    [SerializeField]
    private GameObject itemPrefab;
    [SerializeField]
    private GameObject ImageTip;
    [Space]
    [SerializeField]
    private Transform Content;

    /// <summary>
    /// 1 for Alipay, 2 for WeChat, set by the last pay button pressed and read when the order
    /// answer arrives. Any value other than 1, including the default 0, goes to WeChat.
    /// </summary>
    private int payType;

    private void Start()
    {
        WebSendMessage.Instance().SendGetVIPInfoService();
    }

    public void OnClick_Return()
    {
        // The dialog hides only when the PK panel is found under this absolute UI path; otherwise
        // the click does nothing.
        GameObject uproot = GameObject.Find("/Canvas/UIRoot/MainPanel/UpPanel");
        if (uproot != null)
        {
            Transform trans = uproot.transform.Find("PK");
            if (trans != null)
            {
                trans.gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }

    public void UpdateVIPList(List<VIPInfoData> vipInfoDataList)
    {
        if (Content.childCount != 0)
        {
            // DestroyImmediate removes each child at once, so childCount drops and the loop ends.
            // The check above keeps the do body from running on an empty Content.
            do { DestroyImmediate(Content.GetChild(0).gameObject); } while (Content.childCount > 0);
        }
        foreach (VIPInfoData data in vipInfoDataList)
        {
            GameObject item = Instantiate(itemPrefab, Content);
            item.SetActive(true);
            item.name = string.Format("Item{0}", data.id);
            item.transform.Find("Textvipdays").GetComponent<Text>().text = data.title;
            item.transform.Find("Button/Text").GetComponent<Text>().text = string.Format("¥{0}元", data.costMoney);
            GetComponent<AsyncImageDownload>().SetAsyncImage(data.iconUrl, item.transform.Find("ImageIcon").GetComponent<Image>());
            // Each item click creates a new tip with freshly wired buttons, so listeners do not
            // pile up across clicks.
            item.transform.Find("ImageBg").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                GameObject tip = Instantiate(ImageTip, transform);
                tip.SetActive(true);
                // The package is picked by the item's position among Content's children. This
                // matches the list order as long as Content holds only the items built here.
                VIPInfoData payData = vipInfoDataList[item.transform.GetSiblingIndex()];

                Transform alitpay = tip.transform.Find("ImageTip/ButtonZhifubao");
                Transform wechatpay = tip.transform.Find("ImageTip/ButtonWechat");
                Transform close = tip.transform.Find("ImageTip/ButtonClose");

                alitpay.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    WebSendMessage.Instance().SendCreateVipPayOrderService(1, payData.id, payData.costMoney);
                    payType = 1;
                });

                wechatpay.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    WebSendMessage.Instance().SendCreateVipPayOrderService(2, payData.id, payData.costMoney);
                    payType = 2;
                });

                close.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    Destroy(tip);
                });


            });
        }
    }
    internal void CreateVIPPayOrderServiceSuccess(string strData)
    {
        // The SDK is chosen by the channel recorded at click time, not by anything in strData.
        if (payType == 1)
        {
            Pay.aliPay("YOUR_ALIPAY_APP_SCHEME", strData, XLAliPayCallback);
        }
        else
        {
            Pay.wxPay("YOUR_WECHAT_APP_ID", strData, XLWxPayCallback);
        }
    }


    private void XLWxPayCallback(Pay.PayResult result, int errorCode)
    {
        switch (result)
        {
            case Pay.PayResult.Success:
                {
                    CommonFunc.ShowMessage("支付成功", 0, null);
                    // On success, the user's info is requested again from the server.
                    WebSendMessage.Instance().SendQueryUserInfoService(NetManager.Instance().userData.userid);
                }
                break;
            case Pay.PayResult.Cancel:
                CommonFunc.ShowMessage("用户取消支付", 0, null);
                break;
            case Pay.PayResult.Dealing:
                CommonFunc.ShowMessage("订单正在等待支付结果确认，请稍后查看", 0, null);
                break;
            case Pay.PayResult.Error:
                CommonFunc.ShowMessage("支付失败，请重试", 0, null);
                break;
        }
        // Instantiate names the tip after its source plus "(Clone)", so this finds the tip only
        // while ImageTip is named ImageTipPrefab. If several tips are open, Find returns just the
        // first match.
        Destroy(transform.Find("ImageTipPrefab(Clone)").gameObject);
    }

    private void XLAliPayCallback(Pay.PayResult result, int errorCode)
    {
        switch (result)
        {
            case Pay.PayResult.Success:
                {
                    CommonFunc.ShowMessage("支付成功", 0, null);
                    WebSendMessage.Instance().SendQueryUserInfoService(NetManager.Instance().userData.userid);
                }
                break;
            case Pay.PayResult.Cancel:
                CommonFunc.ShowMessage("用户取消支付", 0, null);
                break;
            case Pay.PayResult.Dealing:
                CommonFunc.ShowMessage("订单正在等待支付结果确认，请稍后查看", 0, null);
                break;
            case Pay.PayResult.Error:
                CommonFunc.ShowMessage("支付失败，请重试", 0, null);
                break;
        }
        Destroy(transform.Find("ImageTipPrefab(Clone)").gameObject);
    }
}
