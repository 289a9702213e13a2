/*
 * Flips an Image to show a hero. It shrinks the width to 0, swaps in the hero sprite while the
 * card is edge-on, widens it back and then calls the callback, all in a coroutine on the given
 * owner.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 翻转英雄牌: 收窄到0, 换成英雄正面, 再展开, 然后回调
/// </summary>
public class Cita_AnimTurnHero
{
    private const float HALF_TIME = 0.2f;

    private MonoBehaviour owner;
    private int heroid;
    private Image imageHero;
    private Action finished;

    public Cita_AnimTurnHero(MonoBehaviour owner, int heroid, Image imageHero, Action finished)
    {
        this.owner = owner;
        this.heroid = heroid;
        this.imageHero = imageHero;
        this.finished = finished;
    }

    public void Play()
    {
        owner.StartCoroutine(Turn());
    }

    private IEnumerator Turn()
    {
        imageHero.transform.DOScale(new Vector3(0f, 1f, 1f), HALF_TIME);
        // Each half waits as long as its tween, so the sprite swap happens at 0.2 s and the
        // callback runs at 0.4 s.
        yield return new WaitForSeconds(HALF_TIME);
        imageHero.sprite = Cita_SpriteManager.Instance().GetHeroSprite(heroid);
        imageHero.transform.DOScale(Vector3.one, HALF_TIME);
        yield return new WaitForSeconds(HALF_TIME);
        if (finished != null)
        {
            finished();
        }
    }
}
