using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Holds the entries of one server list; Init replaces them with the entries of a JSON array.
/// </summary>
public class ItemManager<T> where T : Item, new()
{
    public IList<T> ItemLst { get; private set; }

    public ItemManager()
    {
        ItemLst = new List<T>();
    }

    /// <summary>
    /// Builds one entry per element of the array, in order, then hands the new list to the
    /// callback when there is one.
    /// </summary>
    public virtual void Init(JsonData _json, Action<IList<T>> _callback = null)
    {
        IList<T> _lst = new List<T>();
        for (int i = 0; i < _json.Count; i++)
        {
            T _item = new T();
            _item.Init(_json[i]);
            _lst.Add(_item);
        }
        ItemLst = _lst;

        if (_callback != null)
        {
            _callback(ItemLst);
        }
    }
}
