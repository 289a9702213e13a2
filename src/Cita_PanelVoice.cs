/*
 * Keeps the mic and speaker button icons in step with GVoiceController and marks which room
 * members are speaking. Start registers RefreshSpeakerStatus as a callback with the controller.
 * The click handlers toggle the mic or speaker through the controller and show the state it
 * returns. UpdateVoiceStates only reads both states without changing them, and objectPaimai holds
 * the mic icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Cita_PanelVoice : MonoBehaviour 
{
	[SerializeField]
	private Sprite sprMicOn;
	[SerializeField]
	private Sprite sprMicOff;

	[SerializeField]
	private Sprite sprSpeakerOn;
	[SerializeField]
	private Sprite sprSpeakerOff;

	[SerializeField]
	private GameObject objectSpeaker;

	[SerializeField]
	private GameObject objectPaimai;

	// Use this for initialization
	void Start ()
	{
		GVoiceController.Instance().InitCallback(RefreshSpeakerStatus);
	}

	public void UpdateVoiceStates()
	{
		SetMicImageOn( GVoiceController.Instance().GetMicStatus () );
		SetSpeakerImageOn( GVoiceController.Instance().GetSpeakerStatus () );
	}

	/// <summary>
	/// 当点击了 mic 的按钮.
	/// </summary>
	public void OnClick_Mic()
	{
		// Outside online mode the mic button shows a refusal message, while the speaker button
		// returns silently.
		if( Cita_Game.Instance().IsRunMode( RunMode.Online) == false )
		{
			CommonFunc.ShowMessage ("对不起，您不能启用语音功能。", 0f, null );
			return;
		}

		Cita_AudioManager.Instance.PlaySoundGameCommon ("music_button_common");

		objectPaimai.transform.GetComponent<Image> ().sprite 
		= GVoiceController.Instance().SwitchMic() ? sprMicOn : sprMicOff;
	}

	/// <summary>
	/// 当点击了 喇叭 的按钮.
	/// </summary>
	public void OnClick_Speak()
	{
		if( Cita_Game.Instance().IsRunMode( RunMode.Online) == false )
		{
			return;
		}

		Cita_AudioManager.Instance.PlaySoundGameCommon ("music_button_common");

		objectSpeaker.transform.GetComponent<Image> ().sprite 
		= GVoiceController.Instance().SwitchSpeaker()?sprSpeakerOn : sprSpeakerOff;
	}

	private void RefreshSpeakerStatus()
	{
		List<RoomMemberData> tempList = NetManager.Instance().userData.roomMemberDataList;
		// A null or empty member list means there is nothing to update.
		if (tempList == null || tempList.Count <= 0)
			return;

		for(int i = 0;i < tempList.Count;i++)
		{
			Cita_PanelPlayer tempPlayer = Cita_Game.Instance().GetPanelPlayerByUserid( tempList[i].userid );
			// Only panels whose shown speaking state differs from the member data are updated;
			// members without a panel are skipped.
			if (tempPlayer != null && tempList[i].speakStatus != tempPlayer.IsSpeaking())
			{
				tempPlayer.UpdateSpeakStatus (tempList[i].speakStatus);
			}
		}
	}

	/// <summary>
	/// 显示麦克风开启情况.
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	public void SetMicImageOn( bool isOn )
	{
		objectPaimai.transform.GetComponent<Image>().sprite = isOn?sprMicOn:sprMicOff;
	}


	/// <summary>
	/// 显示喇叭开启情况.
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	public void SetSpeakerImageOn( bool isOn )
	{
		objectSpeaker.transform.GetComponent<Image>().sprite = isOn?sprSpeakerOn:sprSpeakerOff;
	}
}
