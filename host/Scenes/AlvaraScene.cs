// The "alvara" scene: an AlvaraAudioPlayer with its source and three sounds. The game that picks
// its sounds is not in the code: `play N` plays sounds[N] through playSound; the voice service's
// speaking flag is set with `set NetManager.Instance().userData.rtmpSpeaking true`.
using UnityEngine;

public class AlvaraScene : SceneDef
{
    public override string Name { get { return "alvara"; } }

    public override void Create(HostOptions options, HostSession session)
    {
        GameObject go = new GameObject("AlvaraAudioPlayer");
        AlvaraAudioPlayer player = go.AddComponent<AlvaraAudioPlayer>();
        player.player = go.AddComponent<AudioSource>();
        player.sounds = new[] { Build.Clip("AlvaraSound0"), Build.Clip("AlvaraSound1"), Build.Clip("AlvaraSound2") };
        session.commands["play"] = rest => player.playSound(player.sounds[int.Parse(rest)]);
    }
}
