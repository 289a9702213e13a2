/// <summary>
/// 玩家所扮演的角色
/// </summary>
public enum RoleKind
{
}
