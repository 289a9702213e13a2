/*
 * A MonoBehaviour that carries the CardBean of the card it shows.
 */
using UnityEngine;

namespace CatanIsland{
	/// <summary>
	/// 发展卡显示，持有它的数据
	/// </summary>
	public class CardControl:MonoBehaviour{
		public CardBean cardBean;//卡片数据
	}
}
