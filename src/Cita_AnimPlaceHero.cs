/*
 * Deals the round's hero cards face down, one after another, by DOTween scaling in a coroutine run
 * on the Cita_Game object, and calls the finished callback after the last card.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 放置本轮可选的英雄牌: 背面朝上一张接一张放到桌上, 然后回调
/// </summary>
public class Cita_AnimPlaceHero
{
    private const float PLACE_TIME = 0.3f;

    private Cita_Game game;
    private GameObject[] objectHeros;
    private Action finished;

    public Cita_AnimPlaceHero(Cita_Game game, GameObject[] objectHeros, Action finished)
    {
        this.game = game;
        this.objectHeros = objectHeros;
        this.finished = finished;
    }

    public void Play()
    {
        game.StartCoroutine(Place());
    }

    private IEnumerator Place()
    {
        // Deals only as many cards as both the table's hero list and the slot array allow. Each
        // card grows from zero over PLACE_TIME, and the equal wait makes them appear in turn, so 5
        // cards take 1.5 seconds.
        int count = Mathf.Min(game.GetTableData().heroRoles.Count, objectHeros.Length);
        for (int i = 0; i < count; i++)
        {
            GameObject go = objectHeros[i];
            go.transform.Find("Image").GetComponent<Image>().sprite = Cita_SpriteManager.Instance().GetHeroSprite(0);
            go.transform.localScale = Vector3.zero;
            go.SetActive(true);
            go.transform.DOScale(Vector3.one, PLACE_TIME);
            yield return new WaitForSeconds(PLACE_TIME);
        }
        if (finished != null)
        {
            finished();
        }
    }
}
