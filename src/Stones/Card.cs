/*
 * Separates a short tap from a long press on a UI card: pointer down starts a timer that Update
 * advances each frame, and release fires the click callback only if the press lasted under 0.4
 * seconds and the pointer is still over the card.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Stones
{
    public class Card : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerEnterHandler, IPointerUpHandler
    {
        private const float timeLong = 0.4f;
        public Action<Card> clickCallBack;
        public Action<Card> longTapCallBack;
        public int index;
        public CardBean bean;
        public CardState state;

        private bool touched;
        private bool inView;
        private float touchDuration;

        void Update()
        {
            if (touched)
            {
                touchDuration += Time.deltaTime;
                if (touchDuration >= timeLong)
                {
                    // Fires once per press, because clearing touched stops the timer and makes the
                    // later release fire no click.
                    longTapCallBack?.Invoke(this);
                    touched = false;
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            touched = true; touchDuration = 0;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            inView = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            inView = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // inView is set only by enter and exit events, so releasing after dragging off the
            // card gives no click.
            if (touched && inView && (touchDuration < timeLong))
            {
                clickCallBack?.Invoke(this);
            }
            touched = false;
        }
    }
}
