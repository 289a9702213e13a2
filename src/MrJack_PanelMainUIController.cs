/*
 * Scene singleton that shows or hides UI layers by UILayer value. The value indexes the layers
 * array, so the array order must match the enum.
 */
using UnityEngine;

/// <summary>
/// 主界面：按层显示或隐藏界面上的各层
/// </summary>
public class MrJack_PanelMainUIController : MonoBehaviour
{
    public enum UILayer
    {
        L_Canoperate,//不可操作时的遮挡层
    }

    public static MrJack_PanelMainUIController Instance;

    /// <summary>
    /// 各层的物体，按UILayer的顺序
    /// </summary>
    public GameObject[] layers;
    public GameObject PanelMask;

    void Awake()
    {
        Instance = this;
    }

    public void ShowLayer(UILayer layer)
    {
        // (int)layer is the array index; L_Canoperate is 0.
        layers[(int)layer].SetActive(true);
    }

    public void HideLayer(UILayer layer)
    {
        layers[(int)layer].SetActive(false);
    }
}
