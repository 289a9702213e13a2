/*
 * Shows the tutorial's opening notice; clicking Start hides it and advances the tutorial by one
 * step.
 */
using UnityEngine;

/// <summary>
/// 新手教程开始时的公告, 点击开始后进入教程
/// </summary>
public class Cita_PanelGameGuideNotice : MonoBehaviour
{
    private static Cita_PanelGameGuideNotice instance;

    public GameObject objectContent;

    public static Cita_PanelGameGuideNotice Instance()
    {
        if (instance == null)
        {
            // GameObject.Find only sees active objects, so the panel root must stay active; only
            // objectContent is toggled.
            instance = GameObject.Find("PanelGameGuideNotice").GetComponent<Cita_PanelGameGuideNotice>();
        }
        return instance;
    }

    public void Show()
    {
        objectContent.SetActive(true);
    }

    public void OnClickStart()
    {
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        objectContent.SetActive(false);
        Cita_GameGuide.Instance().OnStepFinish();
    }
}
