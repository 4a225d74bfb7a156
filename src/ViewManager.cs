using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a list of entries as rows cloned from a template row. Rows are cached by entry ID and
/// reused; RefreshShow lays the active rows out one under another in list order.
/// </summary>
public class ViewManager<T1, T2> : MonoBehaviour
    where T1 : Item
    where T2 : ViewItem<T1>
{
    /// <summary>
    /// The template row; it stays hidden and the first row is placed where it stands.
    /// </summary>
    [SerializeField]
    protected T2 ItemPrefab;
    [SerializeField]
    protected Vector3 CellOffset = new Vector3(0f, -120f, 0f);

    protected Dictionary<int, T2> cacheMap = new Dictionary<int, T2>();
    private IList<T2> showLst = new List<T2>();

    /// <summary>
    /// Binds a row to each entry, creating rows for new IDs, and hides the rows of entries that
    /// are no longer in the list.
    /// </summary>
    public virtual void ShowMailInfo(IList<T1> _lst)
    {
        ItemPrefab.gameObject.SetActive(false);
        foreach (KeyValuePair<int, T2> _kv in cacheMap)
        {
            _kv.Value.gameObject.SetActive(false);
        }
        showLst.Clear();

        for (int i = 0; i < _lst.Count; i++)
        {
            T2 _view;
            if (!cacheMap.TryGetValue(_lst[i].ID, out _view))
            {
                _view = (T2)Instantiate(ItemPrefab);
                _view.transform.parent = ItemPrefab.transform.parent;
                _view.transform.localScale = ItemPrefab.transform.localScale;
                cacheMap.Add(_lst[i].ID, _view);
            }
            _view.Init(_lst[i]);
            _view.gameObject.SetActive(true);
            showLst.Add(_view);
        }
        RefreshShow();
    }

    public void RefreshShow()
    {
        int _index = 0;
        for (int i = 0; i < showLst.Count; i++)
        {
            if (showLst[i].gameObject.activeSelf)
            {
                showLst[i].transform.localPosition = ItemPrefab.transform.localPosition + CellOffset * _index;
                _index++;
            }
        }
    }
}
