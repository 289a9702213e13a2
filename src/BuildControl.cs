using UnityEngine;

/// <summary>
/// 建筑点：六边形和道路周围可以建村庄、城市的点
/// </summary>
public class BuildControl : MonoBehaviour {
}
