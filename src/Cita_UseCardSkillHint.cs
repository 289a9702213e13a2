/*
 * Shows a confirm dialog for the skill of card id 22 or 25, mapped to OBSERVATORY or
 * EXPERIMENTLAB. On confirm it either sends the observatory skill or switches the current player's
 * hand to discard selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cita_UseCardSkillHint : MonoBehaviour 
{
	private int cardSkillid = -1;

	public void Show( int cardid )
	{
		if (cardid <= 0)
			return;

		// Any other id returns early and leaves cardSkillid and the dialog unchanged.
		if (cardid == 22)
		{
			cardSkillid = (int)Cita_Card.OBSERVATORY;
		}
		else if(cardid == 25)
		{
			cardSkillid = (int)Cita_Card.EXPERIMENTLAB;
		}
		else
			return;

		Text textHint = transform.Find ("Content/TextHint").GetComponent<Text> ();

		string content = "";
		switch (cardSkillid)
		{
		case (int)Cita_Card.OBSERVATORY:
			content = "每回合1次，支付2枚金币，获得3张卡牌。";
			break;
		case (int)Cita_Card.EXPERIMENTLAB:
			content = "每回合1次，丢弃1张手牌，获得2枚金币。";
			break;
		}

		textHint.text = content;

		gameObject.SetActive (true);
	}

	public void Dismiss()
	{
		gameObject.SetActive (false);
		cardSkillid = -1;
	}

	/// 点击取消
	public void ClickCancle()
	{
		if( Cita_Game.Instance().IsRunMode( RunMode.Online, RunMode.Single) == false )
			return;
		Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
		Dismiss ();
	}
	/// 点击确定
	public void ClickConfirm()
	{
		if( Cita_Game.Instance().IsRunMode( RunMode.Online, RunMode.Single) == false )
			return;
		Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
		switch (cardSkillid) 
		{
		case (int)Cita_Card.OBSERVATORY:
			Cita_SkillData skillData = new Cita_SkillData ((int)Cita_Card.OBSERVATORY);
			Cita_Game_SendMessage.Instance ().SendPlayerActionUseSkill (skillData);
			break;
		case (int)Cita_Card.EXPERIMENTLAB:
			// The lab sends nothing here: it saves the main button state, shows action panel 3 and
			// puts the current player's hand into abandon mode.
			Cita_Game.Instance ().panelPlayerAction.SavaMainButtonStatus ();
			Cita_Game.Instance ().panelPlayerAction.Show (3);
			Cita_PanelPlayer panelPlayer = Cita_Game.Instance ().GetPanelPlayerByUserid (Cita_Game.Instance ().GetCurrentUserid ());
			panelPlayer.SetHandCardSelectedType (Cita_HandCardSelectedType.Type_AbandonCard);
			break;
		}
		// Both paths close the dialog and reset cardSkillid to -1.
		Dismiss ();
	}
}
