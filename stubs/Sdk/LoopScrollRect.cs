// Stand-in for the LoopScrollRect UI asset (UnityEngine.UI.LoopVerticalScrollRect): a list that
// shows totalCount items in as many cells as its view holds, reusing its cells; each cell is told
// its item's index through the ScrollCellIndex message.
namespace UnityEngine.UI
{
    public abstract class LoopScrollRect : EventSystems.UIBehaviour
    {
        public GameObject cellPrefab;
        public RectTransform content;
        public int totalCount;
        /// <summary>How many cells the view shows at once.</summary>
        public int viewCount = 5;

        /// <summary>Fills the cells from item offset on, reusing the cells there are.</summary>
        public void RefillCells(int offset = 0)
        {
            int count = Mathf.Max(0, Mathf.Min(totalCount - offset, viewCount));
            while (content.childCount > count) DestroyImmediate(content.GetChild(content.childCount - 1).gameObject);
            while (content.childCount < count)
            {
                GameObject cell = Instantiate(cellPrefab, content);
                cell.name = cellPrefab.name + content.childCount;
                cell.SetActive(true);
            }
            for (int i = 0; i < count; i++) content.GetChild(i).gameObject.SendMessage("ScrollCellIndex", offset + i);
        }
    }

    public class LoopVerticalScrollRect : LoopScrollRect { }
}
