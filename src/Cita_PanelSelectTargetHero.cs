/*
 * Opens for kill or steal with each hero button enabled or disabled by the rules below, remembers
 * the skill id, and sends it together with the chosen hero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 刺杀或偷取时选择目标英雄: 不能选自己和明置的英雄, 偷取时也不能选1号英雄和被刺杀的英雄
/// </summary>
public class Cita_PanelSelectTargetHero : MonoBehaviour
{
    public Button[] btnHeros;           // 1-8号英雄

    private int skillid;

    public void Show(int skillid)
    {
        this.skillid = skillid;
        Cita_TableData tableData = Cita_Game.Instance().GetTableData();
        Cita_PlayerData playerData = Cita_Game.Instance().GetPlayerDataByUserid(Cita_Game.Instance().GetMasterUserid());
        for (int i = 0; i < btnHeros.Length; i++)
        {
            // Button i stands for hero i + 1.
            int heroid = i + 1;
            bool isEnable = heroid != playerData.heroid && !tableData.showHeroRoles.Contains(heroid);
            if (skillid == (int)Cita_RoleSkill.STEAL)
            {
                // For example, with hero 3 killed, stealing disables heroes 1 and 3 on top of the
                // player's own hero and the shown heroes.
                isEnable = isEnable && heroid != 1 && heroid != tableData.killheroId;
            }
            btnHeros[i].interactable = isEnable;
        }
        gameObject.SetActive(true);
    }

    public void Dismiss()
    {
        gameObject.SetActive(false);
    }

    public void OnSelectHero(int heroid)
    {
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Dismiss();
        // Uses the skill id saved by Show, so Show must be called first.
        Cita_SkillData skillData = new Cita_SkillData(skillid);
        skillData.targetHeroid = heroid;
        Cita_Game_SendMessage.Instance().SendPlayerActionUseSkill(skillData);
    }

    public void OnClickCancel()
    {
        // Cancel closes the panel without sending anything.
        Dismiss();
    }
}
