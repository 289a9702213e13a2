using UnityEngine;
using System.Collections.Generic;

namespace CatanIsland{
	/// <summary>
	/// The Catan table: the players by seat, whose turn it is, and the prefabs and sprites the
	/// dialogs build their digits and cards from.
	/// </summary>
	public class GameControl:MonoBehaviour{
		public List<CatanPlayerControl> playerControls;//玩家集合，下标为座位号
		public int meSeat;//自己的座位号
		public int turnSeat;//当前回合的座位号
		public GameObject Prefab_countNum;//数字图片预制
		public List<Sprite> countNums;//数字0-9的图片
		public GameObject Prefab_UseCard;//发展卡预制
		public List<Sprite> CardImgs;//发展卡图片，下标为卡片类型-1

		/// <summary>
		/// The cards paid for one of the bank's: ports 1..5 take their own resource (types 1..5:
		/// wood, brick, sheep, rice, stone) at 2:1, port 6 any resource at 3:1, the bank 4:1
		/// without a port; -1 when the player holds fewer than that.
		/// </summary>
		public int JudgeBuyResourcePayNum(int seat,int resourceType){
			CatanPlayerControl player = playerControls [seat];
			int payNum = 4;
			if (player.reachPorts.Contains (resourceType)) {
				payNum = 2;
			} else if (player.reachPorts.Contains (6)) {
				payNum = 3;
			}
			int own = 0;
			switch (resourceType) {
			case 1:
				own = player.wood;
				break;
			case 2:
				own = player.brick;
				break;
			case 3:
				own = player.sheep;
				break;
			case 4:
				own = player.rice;
				break;
			case 5:
				own = player.stone;
				break;
			}
			if (own < payNum) {
				return -1;
			}
			return payNum;
		}
	}
}
