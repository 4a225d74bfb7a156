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
    /// One entry per element of the array, in order.
    /// </summary>
    public static IList<T> Parse(JsonData _json)
    {
        IList<T> _lst = new List<T>();
        for (int i = 0; i < _json.Count; i++)
        {
            T _item = new T();
            _item.Init(_json[i]);
            _lst.Add(_item);
        }
        return _lst;
    }

    /// <summary>
    /// Replaces the entries with those of the array, then hands the new list to the callback when
    /// there is one.
    /// </summary>
    public virtual void Init(JsonData _json, Action<IList<T>> _callback = null)
    {
        ItemLst = Parse(_json);

        if (_callback != null)
        {
            _callback(ItemLst);
        }
    }
}
