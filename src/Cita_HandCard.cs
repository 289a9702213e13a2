/*
 * Handles pointer input on one hand card: a short click reports the card's index through the
 * callback given to Init, and holding past durationTime lifts and enlarges the card as a preview
 * until release. OnPointerDown records the time, position and sibling order, Update turns a long
 * hold into the preview, and OnPointerUp restores what was recorded. In tutorial mode only the
 * card at index 0 responds, and clicking it also advances the game guide.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cita_HandCard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
    public delegate void EventOnClickedSelect(int index);

    private EventOnClickedSelect eventOnClickedSelect;

    public Transform transformCard;
    public float durationTime = 0.5f;

    /// <summary>
    /// -1 means no index; it is also set after the tutorial click so this card stops matching index
    /// 0.
    /// </summary>
    private int card_index = -1;

    private bool isPointerDown;
    private bool longPressTriggered;

    private float pressDownTime;
    private float pressUpTime;

    private Vector3 position;
    private int sibling_index;


    public void Init(int index, EventOnClickedSelect eventOnClickedSelect) {
        card_index = index;
        this.eventOnClickedSelect = eventOnClickedSelect;
    }

    // Update is called once per frame
    void Update() {
        // Checked every frame while held; the preview fires once per press because
        // longPressTriggered stays set until the next accepted press.
        if (isPointerDown && !longPressTriggered) {
            if (Time.time - pressDownTime > durationTime) {
                longPressTriggered = true;
                if (longPressTriggered) {
                    AnimPreviewCard();
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        pressDownTime = Time.time;
        // 如果还在上一个被按下的动画里，则不进行按下操作，避免产生bug
        if (longPressTriggered && pressDownTime - pressUpTime <= 0.1f) {
            return;
        }

        isPointerDown = true;
        longPressTriggered = false;
        // Turns off the enclosing horizontal layout so it does not pull the lifted card back into
        // line.
        HorizontalLayoutGroup group = this.transform.parent.GetComponentInParent<HorizontalLayoutGroup>();
        if (group != null) {
            group.enabled = false;
        }
        position = transform.position;
        sibling_index = transform.GetSiblingIndex();
    }

    public void OnPointerUp(PointerEventData eventData) {
        isPointerDown = false;
        pressUpTime = Time.time;
        if (longPressTriggered) {
           transform.DOMove(position, 0.0f);
           transform.DOScale(new Vector3(1f, 1f, 1f), 0f);
           transform.SetSiblingIndex(sibling_index);
        }
    }

    public void AnimPreviewCard() {
        if (longPressTriggered && Cita_Game.Instance().IsRunMode(RunMode.Online, RunMode.Single,RunMode.Watch)) {
            Transform canvas = GameObject.Find("Canvas").transform;
            // The lift is 300 times the canvas's y scale, so at scale 0.5 the card rises 150
            // units; zero-duration tweens apply at once.
            transform.DOMoveY(position.y + 300 * canvas.localScale.y, 0.0f);
            transform.DOScale(new Vector3(2f, 2f, 2f), 0f);
            transform.SetAsLastSibling();
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        // In tutorial mode only card 0 is accepted, and the guide step ends right after the
        // callback.
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial) && card_index == 0) {
            if (eventOnClickedSelect != null) {
                eventOnClickedSelect(card_index);
                Cita_GameGuide.Instance().OnStepFinish();
            }
            card_index = -1;
            return;
        }

        // A click that ends a long press is not a selection; outside online and single modes
        // nothing is selected.
        if (!longPressTriggered && Cita_Game.Instance().IsRunMode(RunMode.Online, RunMode.Single)) {
            if (eventOnClickedSelect != null) {
                eventOnClickedSelect(card_index);
            } else {
                Debug.Log("无初始化点击事件");
            }
        }
    }

    public int GetCardIndex() {
        return card_index;
    }
}
