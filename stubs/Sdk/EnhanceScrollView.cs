// Stand-in for the EnhanceScrollView UI asset: the base class of the items its list shows, ordered
// by adOrder.
using UnityEngine;

public class EnhanceScrollView : MonoBehaviour
{
    public class ListData
    {
        public int adOrder;
    }
}
