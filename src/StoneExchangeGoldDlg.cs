/*
 * Dialog that converts diamonds into gold at 10 gold per diamond, with buttons that close it or
 * hand off to the recharge or ad flows. Typing updates a preview, Go_Onclick checks the amount and
 * sends the exchange request, and one of two success handlers closes the dialog and refreshes the
 * player panels of the hall or the login screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoneExchangeGoldDlg : MonoBehaviour
{
    [SerializeField]
    private InputField inputField;

    void Start()
    {
        // Requests the ad count as soon as the dialog opens.
        WebSendMessage.Instance().SendAdGetCount();
    }

    public void OnClick_CloseAddGold()
    {
        Destroy(gameObject);
    }

    public void OnClick_Recharge()
    {
        Destroy(gameObject);
        CommonFunc.ShowChargeDlg();
    }

    public void OnClick_PlayAd()
    {
        Destroy(gameObject);
        CommonFunc.PlayAdsInHall();
    }

    public void OnValueChange(string str)
    {
        // Empty text leaves the preview unchanged, and so does any value outside 0 to 100000.
        // Example: 250 shows 2500 gold.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        int stoneNum = int.Parse(str);
        if (stoneNum >= 0 && stoneNum <= 100000)
        {
            transform.Find("ImageBG/TextNum").GetComponent<Text>().text = string.Format("可兑换的金币数：{0}", stoneNum * 10);
        }
    }

    public void Go_Onclick()
    {
        int stoneNum;

        if (string.IsNullOrEmpty(inputField.text))
        {
            CommonFunc.ShowMessage("请输入需要兑换的钻石数量", 0, null);
            return;
        }

        stoneNum = int.Parse(inputField.text);

        // Zero is rejected here though the preview accepts it; the upper bound keeps stoneNum
        // * 10 within int range.
        if (stoneNum <= 0 || stoneNum > 100000)
        {
            CommonFunc.ShowMessage("请输入正确的钻石数量", 0, null);
            return;
        }
        WebSendMessage.Instance().SendStoneToGoldExchangeService(stoneNum);
    }


    //大厅中钻石兑换金币成功
    public void HallStoneToGoldExchangeSuccess(UserData userData)
    {
        CommonFunc.ShowMessage("金币兑换成功", 0, null);
        Destroy(gameObject);

        // Destroy only takes effect at the end of the frame, so transform.parent can still be read
        // here; the parent must hold a PersonalDlg.
        transform.parent.GetComponent<PersonalDlg>().Refresh();
    }


    //登录界面钻石兑换金币成功
    public void LoginStoneToGoldExchangeSuccess(UserData userData)
    {
        CommonFunc.ShowMessage("金币兑换成功", 0, null);
        // Refreshes the personal and PK panels under the main panel, but only those that exist.
        Transform trans = UIRootManager.Instance.transMainPanel.Find("UpPanel/Personal");
        if (trans != null)
        {
            trans.GetComponent<MainUI_PersonalDlg>().Refresh(userData);
        }

        Transform transPK = UIRootManager.Instance.transMainPanel.Find("UpPanel/PK");
        if (transPK != null)
        {
            transPK.GetComponent<PKGameDlg>().RefreshPlayerInfo();
        }
        Destroy(gameObject);
    }

}
