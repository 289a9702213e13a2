/*
 * Serializable data of one development card: its type and whether it is usable now.
 */
namespace CatanIsland{
	/// <summary>
	/// 发展卡数据
	/// </summary>
	[System.Serializable]
	public class CardBean{
		public int cardType;//卡片类型，从1开始
		public bool canUse;//本回合能否使用
	}
}
