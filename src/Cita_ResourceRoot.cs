/*
 * Serializable holder of the prefabs used to spawn hand cards and robot players.
 */
using UnityEngine;

/// <summary>
/// 游戏中实例化用到的预制体
/// </summary>
[System.Serializable]
public class Cita_ResourceRoot
{
    public GameObject prefab_HandCard;
    public GameObject prefab_Cita_Robot;
}
