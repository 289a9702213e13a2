/*
 * Forwards a pointer click on a city card to its click callback, but only while clickable is set
 * and a callback is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Stones
{
    public class CityCard : MonoBehaviour, IPointerClickHandler
    {
        public Action<CityCard> clickCallBack;
        public CityCardBean bean;
        public bool clickable;
        public int index;

        public void OnPointerClick(PointerEventData eventData)
        {
            if(clickable && clickCallBack != null)
            {
                clickCallBack?.Invoke(this);
            }
        }
    }
}
