/*
 * Drives the game's top bar: a quit button whose effect depends on run mode, and a once-per-second
 * countdown shown in textTime. UpdateDownTimeImage displays and decrements the counter, and plays
 * warning sounds only on the local user's own turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 里面处理了游戏中顶部的信息.
/// </summary>
public class Cita_PanelTop : MonoBehaviour 
{
	[SerializeField]
	private Text textTime;

	private int actionTotalTime;

	public void OnClickedQuit()
	{
		// Online mode only shows a message. Watch and Single leave the room and load the Hall
		// scene, and Single also stops the robot judge first.
		if( Cita_Game.Instance().IsRunMode( RunMode.Online) == true) // 联网模式中不允许退出.
		{
			Cita_AudioManager.Instance.PlaySoundGameCommon ("music_button_common");
			CommonFunc.ShowMessage ("您正在游戏中不能退出游戏！", 0f, null);
		}
		else if( Cita_Game.Instance().IsRunMode(RunMode.Watch) == true ) // 观战模式退出.
		{
			Cita_AudioManager.Instance.PlaySoundGameCommon ("music_button_common");

			NetManager.Instance().RequestLeaveRoom();// 退出游戏. // 当观战退出的时候发送  TCP请求离开 客户端直接退出场景！

			// 跳转到大厅中.
			SceneManager.LoadScene ("Hall");
		}
		else if( Cita_Game.Instance().IsRunMode(RunMode.Single) == true ) // 单机退出.
		{
			// 添加了机器人模式 那么机器人的后端计算需要在此结束计时器 否则出现空指针异常
			Cita_RobotGameJudge.Instance ().GameDestroy ();

			Cita_AudioManager.Instance.PlaySoundGameCommon ("music_button_common");

			NetManager.Instance().RequestLeaveRoom();// 退出游戏.

			// 跳转到大厅中.
			SceneManager.LoadScene ("Hall");
		}
	}

	/// <summary>
	/// 启动倒计时.
	/// </summary>
	public void StartCountDown( int time)
	{
		// Non-positive times are ignored and leave any running countdown untouched.
		if( time <= 0 ) // 时间错误.
			return;

		StopCountDown ();

		actionTotalTime = time;
		if( IsInvoking ("UpdateDownTimeImage") == true )
		{
			CancelInvoke ("UpdateDownTimeImage");
		}
		InvokeRepeating ("UpdateDownTimeImage",0.0f,1.0f);
	}

	/// <summary>
	/// 停止倒计时.
	/// </summary>
	public void StopCountDown()
	{
		actionTotalTime = 0;
		CancelInvoke ("UpdateDownTimeImage");
		textTime.text = actionTotalTime.ToString();
	}

	private void UpdateDownTimeImage()
	{
		if (actionTotalTime >= 0) {
			if (actionTotalTime == 10 && Cita_Game.Instance ().GetCurrentUserid () == NetManager.Instance ().userData.userid) {
				Cita_AudioManager.Instance.PlaySpecialSound ("music_countdown_time10");
			} else if (actionTotalTime <= 5 && Cita_Game.Instance ().GetCurrentUserid () == NetManager.Instance ().userData.userid) {
				Cita_AudioManager.Instance.PlaySpecialSound ("music_countdown_time5");
			}

			textTime.text = actionTotalTime.ToString ();
		}

		actionTotalTime -= 1;
	}
}
