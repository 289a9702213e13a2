/*
 * Plays one clip at a time on the assigned AudioSource. On Awake and then every frame, it mutes
 * the source while the user's audio switch is off or the user is speaking.
 */
using UnityEngine;

public class AlvaraAudioPlayer : MonoBehaviour
{
	public AudioClip[] sounds;
	public AudioSource player;

	public void playSound( AudioClip theClip )
	{
		if( player.isPlaying )
		{
			player.Stop ();
		}
		
		player.clip = theClip;
		player.Play();
	}
	private bool muteState;
	void Awake()
	{
		if( muteState != (!NetManager.Instance().userData.audioSwitcher || NetManager.Instance().userData.rtmpSpeaking))
		{
			muteState = !muteState;
			player.mute = muteState;
		}
	}
	void Update()
	{
		if( muteState != (!NetManager.Instance().userData.audioSwitcher || NetManager.Instance().userData.rtmpSpeaking))
		{
			muteState = !muteState;
			player.mute=muteState;
		}
	}
}
