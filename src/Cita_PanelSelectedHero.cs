/*
 * Shows the panel where a player picks a hero identity card from those still on the table.
 * ShowPlayerSelectedHero rebuilds heroIdList as the table heroes not yet selected, sorted
 * ascending, and shows one card slot per id. For the local master user it also starts flip
 * animations that block clicks until they report finished. OnSelectedHero stores the clicked id
 * and highlights that slot, and OnConfirm sends the stored id. GetSelectedHeroPosition later maps
 * a picked hero back to its slot, so it relies on the list built by the last
 * ShowPlayerSelectedHero call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Cita_PanelSelectedHero : MonoBehaviour 
{
	public GameObject[] objectHeros;
	public Text textTitle;

	private bool isPlayAnim;

	/// <summary>
	/// Starts at -1 and is set only by OnSelectedHero; nothing in this class resets it, so
	/// OnConfirm sends the latest value it holds.
	/// </summary>
	private int selected_heroid = -1;
	private List<int> heroIdList= new List<int>();

	/// <summary>
	/// Set by ShowPlayerSelectedHero; OnSelectedHero ignores clicks unless this equals the master
	/// user id.
	/// </summary>
	private int currentUserid = -1;

	/// <summary>
	/// 显示玩家选择台上的7张卡牌.
	/// 这些卡视不同时机 卡可能只会1-7张！
	/// 这些是随机出现的卡牌.
	/// </summary>
	/// <param name="isLast">是否是最后一个选择的玩家.</param>
	/// <param name="userid">正在选择身份的玩家.</param>
	public void ShowPlayerSelectedHero(bool isLast, int userid)
	{
		currentUserid = userid;

		//、确定可以选择的人物.
		Cita_TableData tableObject = Cita_Game.Instance ().GetTableData ();
		// 通过未选择的总的HeroId数目 减去TableObject里面的已选择的 得到目前台面上可以选择的HeroId
		heroIdList.Clear();
		// Keeps each heroRoles entry that has no equal entry in selectedHeroRoles; for example,
		// heroRoles {1,2,3,4} with selected {2,4} gives {1,3}.
		for(int i=0; i<tableObject.heroRoles.Count; i++)
		{
			bool isSelected = false;

			for(int j=0; j<tableObject.selectedHeroRoles.Count; j++)
			{
				if(tableObject.heroRoles[i] == tableObject.selectedHeroRoles[j])
				{
					isSelected = true;
					break;
				}
			}

			if(isSelected == false)
			{
				heroIdList.Add( tableObject.heroRoles[i] );
			}
		}

		// Only with seven player panels, and only for the last chooser, are the hidden heroes
		// offered. They are also moved permanently into heroRoles, and emptying hideHeroRoles
		// means later calls add nothing from it.
		if(Cita_Game.Instance ().panelPlayerList.Count ==7 )
		{
			if(isLast)
			{
				heroIdList.AddRange (tableObject.hideHeroRoles);
				tableObject.heroRoles.AddRange (tableObject.hideHeroRoles);
				tableObject.hideHeroRoles.Clear ();
			}
		}

		// 排序
		heroIdList.Sort(delegate (int x, int y)
			{
				return x.CompareTo (y);
			}
					);

		// 隐藏所有的对象.
		foreach( GameObject go in objectHeros)
		{
			go.SetActive (false);
		}

		// Re-enabled here because GetSelectedHeroPosition turns the grid off to freeze card
		// positions.
		transform.Find ("Content/Heros").GetComponent<GridLayoutGroup> ().enabled = true; // 开启对应的布局

		gameObject.SetActive (true);	

		// 显示当前需要人物. 并把下面的东西关闭
		for( int i=0; i<heroIdList.Count; i++)
		{
			// Slot i shows heroIdList[i], so objectHeros needs at least heroIdList.Count entries
			// for this indexing.
			objectHeros[i].SetActive (true);

			Image imageBorder = objectHeros [i].transform.Find ("Border").GetComponent<Image> ();
			imageBorder.gameObject.SetActive (false);

			Button buttonComfirm = objectHeros [i].transform.Find ("Comfirm").GetComponent <Button>();
			buttonComfirm.gameObject.SetActive (false);

			Image imageHero = objectHeros [i].transform.Find ("Image").GetComponent <Image>();
			// Every slot gets the same sprite here; only PlayAnimTurnHero passes each slot's hero
			// id on, to Cita_AnimTurnHero.
			imageHero.sprite = Cita_SpriteManager.Instance ().GetHeroSprite (0); // 显示正面.
		}

		textTitle.gameObject.SetActive (true);

		// Only the local master user gets the prompt and the flip animation; for anyone else the
		// title names the chooser by nickname.
		if( userid == Cita_Game.Instance ().GetMasterUserid () )
		{
			textTitle.text = "请选择一张身份卡";
			PlayAnimTurnHero ();
		}
		else
		{
			textTitle.text = string.Format( "<color=#09FFFFFF>{0}</color>  正在选择身份",
				Cita_Game.Instance().GetPlayerDataByUserid(userid).nickName );
		}
	}

	/// <summary>
	/// 当点击了 "确认" 按钮之后.
	/// </summary>
	public void OnConfirm()
	{
		// 新手教程.
		if( Cita_Game.Instance().IsRunMode( RunMode.Tutorial ) == true )
		{
			// In tutorial mode, confirming only advances the guide step and sends nothing.
			Cita_GameGuide.Instance ().OnStepFinish ();
			return;
		}

		// 提交到服务器上面.
		if( Cita_Game.Instance().IsRunMode( RunMode.Online, RunMode.Single) == true )
		{
			// 点击按钮声音
			Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
			Cita_Game_SendMessage.Instance().SendSelectHeroRoleComplete( selected_heroid );
		}
	}

	/// <summary>
	/// 当点击了其中一张卡时.
	/// </summary>
	public void OnSelectedHero( int index)
	{
		// 新手教程.	
		if( Cita_Game.Instance().IsRunMode( RunMode.Tutorial ) == true )
		{
			// 点击按钮声音
			Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");

			// In the tutorial the highlight always goes to the last shown slot, whatever index was
			// clicked.
			objectHeros [heroIdList.Count - 1].transform.Find ("Border").GetComponent<Image> ().gameObject.SetActive (true);

			objectHeros [heroIdList.Count - 1].transform.Find ("Comfirm").GetComponent <Button>().gameObject.SetActive (true);

			return;
		}

		if( index<0 || index>=objectHeros.Length || index>=heroIdList.Count )
			return;

		// 联网模式、单机模式下，需要在桌子上选择。 而 结束回合阶段则不允许.
		if( Cita_Game.Instance().IsRunMode( RunMode.Online, RunMode.Single) == false )
			return;

		// 播放的动画的时候不能点击 防止出现连续选择卡片的问题
		if( isPlayAnim == true )
			return;

		if( currentUserid != Cita_Game.Instance().GetMasterUserid() )
			return;

		// 点击按钮声音
		Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");

		selected_heroid = heroIdList[index];

		// Clicking the already highlighted card leaves it highlighted; every other slot loses its
		// border and confirm button.
		for(int i=0; i<objectHeros.Length; i++)
		{
			Image imageBorder = objectHeros [i].transform.Find ("Border").GetComponent<Image> ();
			Button buttonComfirm = objectHeros [i].transform.Find ("Comfirm").GetComponent <Button>();

			if( i == index )
			{
				if(imageBorder.gameObject.activeInHierarchy == false) // 如果之前还没有选中的话 显示
				{
					buttonComfirm.gameObject.SetActive (true);
					imageBorder.gameObject.SetActive (true);
				}
			}
			else
			{
				imageBorder.gameObject.SetActive (false);
				buttonComfirm.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// 将自己的UI 隐藏掉.
	/// </summary>
	public void Dismiss()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// 播放翻转动画
	/// </summary>
	private void PlayAnimTurnHero()
	{
		isPlayAnim = true;
		for( int i=0; i<heroIdList.Count; i++)
		{
			if( i >= objectHeros.Length )
				break;

			Image imageHero = objectHeros [i].transform.Find ("Image").GetComponent <Image>();

			new Cita_AnimTurnHero( Cita_Game.Instance(), heroIdList[i], imageHero, PlayAnimTurnHeroFinished ).Play ();
		}
	}

	private void PlayAnimTurnHeroFinished()
	{
		isPlayAnim = false;
	}

	/// <summary>
	/// 放置这七个英雄.
	/// </summary>
	public void PlayAnimPlaceHero()
	{
		// No finish callback is passed to Cita_AnimPlaceHero, so this flag stays set until a later
		// flip animation clears it.
		isPlayAnim = true;

		gameObject.SetActive (true);
		textTitle.gameObject.SetActive (false);

		// 播放放置动画的时候 开启对应的布局
		transform.Find ("Content/Heros").GetComponent<GridLayoutGroup> ().enabled = true;

		foreach (GameObject go in objectHeros)
		{
			go.SetActive (false);

			Image imageBorder = go.transform.Find ("Border").GetComponent<Image> ();
			imageBorder.gameObject.SetActive (false);

			Button buttonComfirm = go.transform.Find ("Comfirm").GetComponent <Button>();
			buttonComfirm.gameObject.SetActive (false);
		}

		new Cita_AnimPlaceHero( Cita_Game.Instance(), objectHeros, null ).Play ();
	}

	/// <summary>
	/// 获取当前所选择英雄的位置.
	/// </summary>
	/// <returns>The selected hero position.</returns>
	public Vector3 GetSelectedHeroPosition( int userid, int heroid)
	{
		Vector3 position = Vector3.zero;

		// 关闭布局 隐藏卡牌之后其余卡牌的位置保持不变
		transform.Find ("Content/Heros").GetComponent<GridLayoutGroup> ().enabled = false; 

		// Returns Vector3.zero and hides nothing when heroid is not in the list from the last
		// ShowPlayerSelectedHero.
		if( heroIdList.Contains(heroid) )
		{
			// The master user's own pick returns and hides its exact slot; anyone else's pick uses
			// slot 0, whichever hero was taken.
			if( userid == Cita_Game.Instance().GetMasterUserid() )
			{
				position = objectHeros[heroIdList.IndexOf(heroid)].transform.position;
				objectHeros[heroIdList.IndexOf(heroid)].SetActive (false);
			}
			else
			{
				// 其他玩家选择时 隐藏第一个位置的卡牌
				position = objectHeros[0].transform.position;
				objectHeros[0].SetActive (false);
			}
		}

		return position;
	}
}
