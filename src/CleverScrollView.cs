/*
 * Shows a long item list in an NGUI panel by splitting it into pages of m_iGridItemsCount items,
 * each its own UIGrid from m_pGridPrefab. Only pages near the view are kept. One of the
 * CreateWithItemCount overloads builds the first page. After that, LateUpdate measures how far the
 * panel has scrolled and asks for the neighbour of any page whose edge is near the view.
 * CreateGrid places each new page beside an existing one and destroys pages m_iGridDestroyRange
 * indices away. _grids maps page index to page, and _firstGridIndx, the first page built, anchors
 * the scroll arithmetic.
 */
using UnityEngine;
using System.Collections.Generic;

/*========================================

Grid containing a lot of items with optimization for NGUI

========================================*/

using System;

[System.Serializable]
public class CleverScrollView : MonoBehaviour
{

    /// <summary>
    /// Wraps one page's UIGrid and exposes its local position, so pages can be placed relative to
    /// their neighbours.
    /// </summary>
    [System.Serializable]
    class GridData
    {
        public UIGrid grid;
        public Vector3 m_vPosition
        {
            get
            {
                return grid.gameObject.transform.localPosition;
            }
            set
            {
                grid.gameObject.transform.localPosition = value;
            }
        }
    }

    public GameObject m_pItemPrefab;
    public GameObject m_pGridPrefab;
    public int m_iGridItemsCount = 12;//items per grid
    private Dictionary<int, GridData> _grids = new Dictionary<int, GridData>();
    /// <summary>
    /// Distance in panel units beyond the clip edges within which neighbouring pages are built.
    /// </summary>
    public int m_iGridCreateTreshold = 100;
    /// <summary>
    /// When a page is built, pages exactly this many indices away on either side are destroyed.
    /// </summary>
    public int m_iGridDestroyRange = 2;

    protected int _itemsCount = 0;
    private Vector3 _startingPosition;
    private float _clipRange;
    private UIGrid _grid;
    private UIPanel _panel;
    private Transform _transform;
    private int _gridItemsLen;
    private float _gridLen;
    private bool firstGridExists;
    private int _firstGridIndx;
    private Vector3 _vGridOffset;
    private bool Horizontal = true;

    private void Awake()
    {
        _transform = transform;
        _panel = gameObject.GetComponent<UIPanel>();
        _startingPosition = transform.localPosition + new Vector3(_panel.baseClipRegion.x, _panel.baseClipRegion.y, 0);
        _grid = m_pGridPrefab.GetComponent<UIGrid>();
        Horizontal = _grid.arrangement == UIGrid.Arrangement.Horizontal;
        _clipRange = Horizontal ? _panel.baseClipRegion.z : _panel.baseClipRegion.w;
        if (_grid.maxPerLine != 0)
        {
            // Rounds up to whole lines. For example, 12 items at 5 per line give (12+4)/5 = 3
            // lines, so a page spans 3 cells along the scroll axis.
            _gridItemsLen = (m_iGridItemsCount + _grid.maxPerLine - 1) / _grid.maxPerLine;
        }
        else
        {
            _gridItemsLen = m_iGridItemsCount;
        }
        _gridLen = _gridItemsLen * (Horizontal ? _grid.cellWidth : _grid.cellHeight);
        // Vertical pages stack downward, hence the negative y offset.
        _vGridOffset = Horizontal ? new Vector3(_gridLen, 0, 0) : new Vector3(0, -_gridLen, 0);
    }

    private void LateUpdate()
    {
        if (!Application.isPlaying)
            return;
        // Signed scroll distance from the starting position along the scroll axis. The vertical
        // case is negated because pages there run toward negative y.
        float progress = Horizontal ? _transform.localPosition.x - _startingPosition.x : -(_transform.localPosition.y - _startingPosition.y);

        // Indices are collected first because CreateGrid adds keys to and removes keys from
        // _grids, which must not change while its keys are enumerated.
        List<int> indxes = new List<int>();
        foreach (int indx in _grids.Keys)
        {
            // Page edges relative to the view, assuming pages are contiguous from _firstGridIndx.
            // For example, with _gridLen 300, first page 0 and progress -450, page 1 spans
            // -150..150.
            float startPos = progress + (indx - _firstGridIndx) * _gridLen;
            float endPos = startPos + (_gridLen);
            // With a threshold of 100, page 1's start of -150 is not above -100, so page 0 is not
            // requested. If _clipRange is 400, its end of 150 is below 500, so page 2 is.
            // Duplicate requests are harmless because CreateGrid skips existing keys.
            if (startPos > -m_iGridCreateTreshold)
            {
                indxes.Add(indx - 1);
            }
            if (endPos < m_iGridCreateTreshold + _clipRange)
            {
                indxes.Add(indx + 1);
            }
        }
        foreach (int indx in indxes)
            CreateGrid(indx);
    }

    private void CreateGrid(int indx)
    {
        // Negative indices are never built. Indices past the last item get null from
        // CreateGridGameObject and are skipped.
        if (indx < 0)
            return;
        if (!_grids.ContainsKey(indx))
        {
            GridData data = CreateGridGameObject(indx);
            if (data == null)
                return;
            _grids.Add(indx, data);
            // The new page goes one page after its lower neighbour if that exists, otherwise one
            // page before its higher neighbour.
            if (_grids.ContainsKey(indx - 1))
            {
                data.m_vPosition = _grids[indx - 1].m_vPosition + _vGridOffset;
            }
            else
            {
                data.m_vPosition = _grids[indx + 1].m_vPosition - _vGridOffset;
            }
            DestroyGrid(indx - m_iGridDestroyRange);
            DestroyGrid(indx + m_iGridDestroyRange);
        }
    }

    private void DestroyGrid(int indx)
    {
        if (_grids.ContainsKey(indx))
        {
            // Destroy only takes effect at the end of the frame, so deactivating first hides the
            // page at once.
            _grids[indx].grid.gameObject.SetActive(false);
            Destroy(_grids[indx].grid.gameObject);
            _grids.Remove(indx);
        }

    }
    /// <summary>
    /// Only adds item to grid to avoid recalculateing whole grid
    /// </summary>
    public void AddItemToGrid()
    {
        _itemsCount++;
        // A list created with no items has no page yet, so its first item builds page 0.
        if (_grids.Count == 0)
        {
            CreateWithItemCount(_itemsCount);
            return;
        }
        // An item that would start a new page, such as the 13th with 12 per page, is only counted.
        // That page gets built when scrolling requests it, since CreateGridGameObject reads
        // _itemsCount.
        if (_itemsCount % m_iGridItemsCount == 1)
        {
            return;
        }

        // For example, the 14th item gives (14-1)/12 = page 1, and the item is added only if page
        // 1 is currently built.
        int gridIndx = (_itemsCount - 1) / m_iGridItemsCount;

        if (_grids.ContainsKey(gridIndx))
        {
            InstantiateGridItemAtIndex(_grids[gridIndx].grid, _itemsCount - 1);
        }

    }

    private void InstantiateGridItemAtIndex(UIGrid grid, int itemNumber)
    {
        GameObject gb = UIToolsInstantiate(m_pItemPrefab, grid.gameObject);
        // Zero-padded to eight digits, as in "item 00000042", so names sort as strings in item
        // order.
        gb.name = "item " + itemNumber.ToString("d8");
        grid.Reposition();
    }

    public void CreateWithItemCount(int itemsCount)
    {
        _itemsCount = itemsCount;
        GridData g = CreateGridGameObject(0);
        if (g != null)
            _grids.Add(0, g);
    }

    public void CreateWithItemCount(int itemsCount, int indexToFocusOn)
    {
        // Builds the page containing the focused index. For example, index 30 with 12 per page
        // gives page 2, which becomes _firstGridIndx if no page was built before.
        int gridIndex = indexToFocusOn / m_iGridItemsCount;
        _itemsCount = itemsCount;
        GridData g = CreateGridGameObject(gridIndex);
        if (g != null)
            _grids.Add(gridIndex, g);
    }

    private GridData CreateGridGameObject(int gridIndx)
    {
        int startItem = gridIndx * m_iGridItemsCount;
        int nextStartItem = startItem + m_iGridItemsCount;
        // The item range is clipped to _itemsCount. With 30 items, page 2 covers items 24..29. An
        // empty range returns null and creates nothing.
        int endItem = _itemsCount < nextStartItem ? _itemsCount : nextStartItem;
        if (startItem >= endItem)
            return null;
        GameObject gridobj = UIToolsInstantiate(m_pGridPrefab, gameObject);
        gridobj.name = "Grid " + gridIndx;
        UIGrid grid = gridobj.GetComponent<UIGrid>();
        // Hack to get the width in to work.
        UIWidget widget = gridobj.GetComponent<UIWidget>();
        widget.topAnchor.target = transform;
        widget.topAnchor.absolute = -15;
        widget.bottomAnchor.target = transform;
        widget.bottomAnchor.absolute = -91;
        widget.ResetAnchors();
        for (int i = startItem; i < endItem; i++)
        {
            InstantiateGridItemAtIndex(grid, i);
        }
        GridData res = new GridData();
        res.grid = grid;
        grid.Reposition();
        // Only the first page ever built sets _firstGridIndx, and LateUpdate measures every page's
        // position from it.
        if (!firstGridExists)
        {
            firstGridExists = true;
            _firstGridIndx = gridIndx;
        }
        return res;
    }

    /// <summary>
    /// Instantiates prefab for Unity 3.4.0f5, and Unity 3.5.0f5</summary>
    /// prefab
    /// <param name='prefab'>
    /// Editor prefab to Instantiate. Can be a prefab asset or any GameObject in the scene.
    /// </param>
    public static GameObject UIToolsInstantiate(GameObject prefab, GameObject parent)
    {
        // Returns null when prefab is null or instantiation yields no GameObject. The parent is
        // optional.
        if (prefab != null)
        {
            GameObject gb = UnityEngine.Object.Instantiate(prefab) as GameObject;
            if (gb != null)
            {
                if (parent != null)
                {
                    gb.transform.parent = parent.transform;
                }
                // The prefab's world position becomes the copy's local position under the new
                // parent.
                gb.transform.localPosition = prefab.transform.position;
                gb.transform.localScale = Vector3.one;

                return gb;
            }
        }
        return null;
    }
}
