/*
 * Nudges room UI elements to the right when FitiPhoneX is called with the room's root transform.
 * Each element is looked up by child path and skipped when it is absent. Three are moved by adding
 * 25 to their anchored X; the self-info panel gets a fixed left offset instead.
 */
using UnityEngine;
using  UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class Art_FitScene : MonoBehaviour {

    public static void FitiPhoneX(Transform transform)
    {
        Transform btnBack = transform.Find("RoomTitile/BtnBcak");
        if (btnBack != null)
        {
            RectTransform btnBackRect = btnBack.GetComponent<RectTransform>();    
            // Because this adds to the current X, a second call moves these elements another 25.
            btnBackRect.anchoredPosition = new Vector2(btnBackRect.anchoredPosition.x+25,btnBackRect.anchoredPosition.y);
        }

     
        Transform panelPlayerLeftTop = transform.Find("PanelPlayerLeftTop");
        if (panelPlayerLeftTop != null)
        {
            RectTransform panelPlayerLeftTopRect = panelPlayerLeftTop.GetComponent<RectTransform>();
            panelPlayerLeftTopRect.anchoredPosition = new Vector2(panelPlayerLeftTopRect.anchoredPosition.x + 25, panelPlayerLeftTopRect.anchoredPosition.y);
        }
        Transform panelPlayerLeftDown = transform.Find("PanelPlayerLeftDown");
        if (panelPlayerLeftDown != null)
        {
            RectTransform panelPlayerLeftDownRect = panelPlayerLeftDown.GetComponent<RectTransform>();
            panelPlayerLeftDownRect.anchoredPosition = new Vector2(panelPlayerLeftDownRect.anchoredPosition.x + 25, panelPlayerLeftDownRect.anchoredPosition.y);
        }

        Transform panelPlayerSelfInfo = transform.Find("PanelPlayerSelfInfo");
        if (panelPlayerSelfInfo != null)
        {
            RectTransform panelPlayerSelfInfoRect = panelPlayerSelfInfo.GetComponent<RectTransform>();
            // offsetMin is set outright rather than added to: the left edge goes to 25 and the
            // bottom to 0 whatever they were, so repeated calls leave it unchanged.
            panelPlayerSelfInfoRect.offsetMin= new Vector2(25, 0);
        }
    }
}
