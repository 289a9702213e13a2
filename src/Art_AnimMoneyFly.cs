/*
 * Flies a coin graphic across the UI canvas and then shows a floating money label.
 * PlayMoneyAnimStart hands the work to a coroutine on the caller's MonoBehaviour. PlayGoldFlyAnim
 * builds, tweens and destroys the coin, then calls AnimGoldFlyFinisehd. That method plays the gain
 * or loss sound, floats the label and reports to Art_AnimManager.Instance.PlayAnimFinished. The
 * class keeps no state between calls, so several flights can run at once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Art_AnimMoneyFly
{

    public  void PlayMoneyAnimStart(Vector3 startPosition,Vector3 endPosition,int goldNum,MonoBehaviour behaviour)
    {
        // Without a host MonoBehaviour nothing can run the coroutine, so the call does nothing and
        // PlayAnimFinished is never reached.
        if (behaviour == null)
        {
            return;
        }
        behaviour.StartCoroutine(PlayGoldFlyAnim(startPosition, endPosition, goldNum));
    }

    private IEnumerator PlayGoldFlyAnim(Vector3 startPosition, Vector3 endPosition,int goldNum)
    {
        // When start and end are identical, the flight is skipped and the label and sound follow
        // at once.
        if (startPosition.x == endPosition.x && startPosition.y == endPosition.y && startPosition.z == endPosition.z)
        {
            AnimGoldFlyFinisehd(goldNum, endPosition);
        }
        else
        {
            Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
            GameObject gold = null;
            // Amounts above 60, gained or lost, use the pocket prefab; 60 or less use the
            // stacked-coin prefab, which needs the count passed to Init.
            if (Mathf.Abs(goldNum) > 60)
            {
                 gold = GameObject.Instantiate(Art_Game.Instance().resourceRoot.prefab_Anim_Money_Pocket);
            }
            else
            {
                gold = GameObject.Instantiate(Art_Game.Instance().resourceRoot.prefab_Anim_Money_X);
                gold.GetComponent<Art_AnimMoneyX>().Init(Mathf.Abs(goldNum));
            }
            gold.transform.SetParent(GameObject.Find("Canvas").transform);
            gold.transform.position = startPosition;
            gold.transform.localScale = gold.transform.localScale * canvas.scaleFactor;
            // This is a copy of the start, so the jump lands where it began: the coin hops 30
            // canvas-scaled units in place for 1 second, then DOMove carries it to the end over 2
            // seconds.
            Vector3 startJumpHighPosition = new Vector3(startPosition.x, startPosition.y, startPosition.z);
            Tween tw1 = gold.transform.DOJump(startJumpHighPosition, 30 * canvas.scaleFactor, 1, 1.0f);
            Tween tw2 = gold.transform.DOMove(endPosition, 2);
   
            Sequence sequence = DOTween.Sequence();
            sequence.Append(tw1).Append(tw2);
            // The sequence lasts 1 + 2 = 3 seconds, so waiting 3.3 seconds lets it finish before
            // the coin is destroyed.
            yield return new WaitForSeconds(3.3f);
            GameObject.Destroy(gold);
            AnimGoldFlyFinisehd(goldNum, endPosition);
        }
        yield return null;
    }

    /// <summary>
    /// 金币飞行结束
    /// </summary>
    /// <param name="goldNum"> -：失去金币 +：得到金币 </param>
    /// <param name="endPosition">结束坐标</param>
    private void AnimGoldFlyFinisehd(int goldNum, Vector3 endPosition)
    {
        // Zero falls into the else branch and plays the loss sound.
        if (goldNum > 0)
        {
            Art_AudioManager.Instance.PlayAnimSound(Art_AudioManager.Sound_Gold_Get);
        }
        else
        {
            Art_AudioManager.Instance.PlayAnimSound(Art_AudioManager.Sound_Gold_Losed);
        }
        GameObject goldnum = GameObject.Instantiate(Art_Game.Instance().resourceRoot.prefab_GoldNum);
        Transform CanvasTransform = GameObject.Find("Canvas").transform;
        goldnum.transform.localScale = new Vector3(goldnum.transform.localScale.x * CanvasTransform.localScale.x, goldnum.transform.localScale.y * CanvasTransform.localScale.y, goldnum.transform.localScale.z * CanvasTransform.localScale.z);
        goldnum.transform.position = endPosition;
        goldnum.transform.SetParent(CanvasTransform);
        Text goldText = goldnum.transform.Find("TextGoldNum").GetComponent<Text>();
        // Positive amounts get an explicit plus and negatives carry their own minus: 25 gives
        // "+25W", -25 gives "-25W" and 0 gives "0W".
        if (goldNum > 0)
        {
            goldText.text = string.Format("+{0}W", goldNum);
        }
        else
        {
            goldText.text = string.Format("{0}W", goldNum);
        }
        // The label rises 100 units, scaled by the canvas's Y scale, over 3 seconds. Only on
        // completion is it destroyed and the manager told the animation ended.
        goldnum.transform.DOMove(new Vector3(endPosition.x, endPosition.y + 100 * CanvasTransform.localScale.y, endPosition.z), 3)
        .OnComplete(()=> 
        {
            GameObject.Destroy(goldnum);
            Art_AnimManager.Instance.PlayAnimFinished();
        }
        );
    }
}
