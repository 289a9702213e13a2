// A blank "Hall" scene: where leaving a game leads until the real hall scene is added (then drop this).
using UnityEngine;

public class HallBlankScene : SceneDef
{
    public override string Name { get { return "Hall"; } }

    public override void Create(HostOptions options, HostSession session)
    {
        Build.Obj("Hall");
    }
}
