/*
 * Rebuilds and tracks the local player's hand as a row of child card objects. Refresh_HandCardView
 * sorts the ids, destroys the old cards, instantiates one per id and wires each to OnSelectedCard
 * with its index. Selection is stored as indexes into the sorted cardIds list and shown by raising
 * a card 20 units. The mode decides whether one card or several can be selected. SetSelectedStatus
 * changes the mode by redrawing the same hand, which clears the selection, and GetSelectedIds maps
 * the stored indexes back to ids.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 专门用来更新自身手牌的类
public class Cita_UpdateSelfHandCard: MonoBehaviour
{
	private List<int> selectedIndexs = new List<int>();

	/// 玩家选中的牌要显示在一起 故通过对id排序来实现这一效果！
	private List<int> cardIds = new List<int>();

	// 手牌选中的状态.
	private Cita_HandCardSelectedType selectedType = Cita_HandCardSelectedType.Type_Build;

	public void Refresh_HandCardView(List<int> cardIds)
	{
		if (cardIds == null)
			return;
		if( cardIds.Count < 0 )
			return;

		/// 玩家选中的牌要显示在一起 故通过对id排序来实现这一效果！
		cardIds.Sort(delegate (int x, int y)
			{
				return x.CompareTo (y);
			}
		);


		//、记录当前cardId
		this.cardIds.Clear();
		this.cardIds.AddRange( cardIds );

		//、清空已经选择的手牌.
		selectedIndexs.Clear();

		// 展示的过程中 开启布局
		GetComponent<HorizontalLayoutGroup>().enabled = true;

		//、清除Canvas下面的所有子对象。并把它们重新实例化出来.
		for( int i=0; i<transform.childCount; i++)
		{
			// Unity's Destroy takes effect at the end of the frame, so childCount and the child
			// indexes stay stable while this loop runs.
			Destroy( transform.GetChild(i).gameObject );
		}

		//、重新实例子化出来.
		for( int i=0; i<cardIds.Count; i++)
		{
			GameObject go = Instantiate<GameObject> ( Cita_Game.Instance().resourceRoot.prefab_HandCard );

			Transform trans = GameObject.Find("Canvas/").transform;

			go.transform.localScale = new Vector3(go.transform.localScale.x * trans.localScale.x,
				go.transform.localScale.y * trans.localScale.y,
				go.transform.localScale.z * trans.localScale.z);

			// 修改手牌的父节点变为自身. 
			go.transform.SetParent( transform );
			go.transform.Find ("Image").GetComponent<Image> ().sprite 
			= Cita_SpriteManager.Instance ().GetCardSprite ( cardIds[i] );

			go.GetComponent<Cita_HandCard> ().OnPointerUp (null);// 强制更新手牌的位置 防止出现这样的情况： 手牌已经选择了指定类型 再选中状态之前没有调用EventSystmes到 位置没有恢复过来 应该在进行卡牌展示的时候强制回到初始位置！
			go.GetComponent<Cita_HandCard>().Init( i, OnSelectedCard );
		}
	}

	/// <summary>
	/// 当被选择一张手牌.
	/// </summary>
	/// <param name="index">手牌的位置.</param>
	public void OnSelectedCard( int index )
	{
		if( index <= -1 && index < cardIds.Count )
			return;

		switch (selectedType) 
		{
			case Cita_HandCardSelectedType.Type_Build:  // 建造手牌
			case Cita_HandCardSelectedType.Type_AbandonCard: // 弃牌

			// Build and abandon modes allow a single card: clicking it again lowers it, and
			// clicking another lowers the old card and raises the new one.
			if( selectedIndexs.Count == 0 )
			{
				selectedIndexs.Add( index );
				UpdateSelectedCardView( index, false);
			}
			else if( selectedIndexs.Count == 1)
			{
				if( selectedIndexs.Contains( index ) )
				{
					selectedIndexs.Clear();
					UpdateSelectedCardView( index , true); // 恢复
				}
				else
				{
					UpdateSelectedCardView( selectedIndexs[0], true); // 恢复
					selectedIndexs.Clear();
					selectedIndexs.Add( index );
					UpdateSelectedCardView( index, false);
				}
			}
			break;
		case Cita_HandCardSelectedType.Type_Reset: // 重修

			// Reset mode toggles each clicked card on its own, so any number can be selected.
			if( selectedIndexs.Contains( index ) )
			{
				selectedIndexs.Remove ( index );
				UpdateSelectedCardView ( index, true );
			}
			else
			{
				selectedIndexs.Add( index );
				UpdateSelectedCardView( index, false);
			}

			break;
		}
	}

	/// <summary>
	/// 刷新卡片选中的位置状态
	/// </summary>
	private void UpdateSelectedCardView( int index, bool isReset)
	{
		if( index >= 0 && index < transform.childCount )
		{
			RectTransform trans = transform.GetChild (index).GetComponent<RectTransform> ();
			// Moves relative to the current position, so every raise must pair with a reset; for
			// example, index 2 raised by +20 and then reset by -20 is back where it started.
			trans.anchoredPosition = new Vector2( trans.anchoredPosition.x, 
				trans.anchoredPosition.y + (isReset?-20f:20f) );
		}
	}

	public void SetSelectedStatus( Cita_HandCardSelectedType selectedType )
	{
		this.selectedType = selectedType;

		List<int> newCardIds = new List<int> (); 
		newCardIds.AddRange (cardIds);
		Refresh_HandCardView ( newCardIds );
	}

	/// <summary>
	/// 获取所有选中的Id.
	/// </summary>
	public List<int> GetSelectedIds()
	{
		List<int> cards = new List<int> ();

		if( selectedIndexs.Count > 0 && cardIds.Count > 0 )
		{
			foreach( int index in selectedIndexs )
			{
				if( index >=0 && index < cardIds.Count )
				{
					cards.Add ( cardIds [index] );
				}
			}
		}

		return cards;
	}
}
