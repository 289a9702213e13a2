using UnityEngine;
using System.Collections.Generic;

namespace CatanIsland{
	/// <summary>
	/// One player at the table: the resources held, the ports their settlements reach and the
	/// development cards in hand.
	/// </summary>
	public class CatanPlayerControl:MonoBehaviour{
		public List<int> reachPorts=new List<int>();//能到达的港口类型
		public int wood;//木头
		public int brick;//砖头
		public int sheep;//羊
		public int rice;//稻谷
		public int stone;//石头
		public List<CardBean> cards=new List<CardBean>();//手上的发展卡
	}
}
