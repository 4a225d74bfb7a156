using UnityEngine;

/// <summary>
/// The on-screen row of one entry; subclasses draw the entry that Init binds.
/// </summary>
public class ViewItem<T> : MonoBehaviour where T : Item
{
    protected T item;

    public virtual void Init(T _item)
    {
        item = _item;
    }
}
