using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An ordered list that tells its subscribers which items were added or removed. Sort reorders in
/// place and raises nothing.
/// </summary>
public sealed class ItemList<T> : IEnumerable<T>, IDisposable
{
    private readonly List<T> items = new List<T>();

    public event EventHandler<ItemsEventArgs<T>>? ItemsAdded;

    public event EventHandler<ItemsEventArgs<T>>? ItemsRemoved;

    public int Count => items.Count;

    public T this[int index] => items[index];

    public void SubscribeItemsAdded(EventHandler<ItemsEventArgs<T>> handler) => ItemsAdded += handler;

    public void UnsubscribeItemsAdded(EventHandler<ItemsEventArgs<T>> handler) => ItemsAdded -= handler;

    public void SubscribeItemsRemoved(EventHandler<ItemsEventArgs<T>> handler) => ItemsRemoved += handler;

    public void UnsubscribeItemsRemoved(EventHandler<ItemsEventArgs<T>> handler) => ItemsRemoved -= handler;

    public void Add(T item) => Insert(items.Count, item);

    public void Insert(int index, T item)
    {
        items.Insert(index, item);
        ItemsAdded?.Invoke(this, new ItemsEventArgs<T>(new[] { item }));
    }

    public void AddRange(IEnumerable<T> range)
    {
        var added = new List<T>(range);
        items.AddRange(added);
        ItemsAdded?.Invoke(this, new ItemsEventArgs<T>(added));
    }

    public bool RemoveItem(T item)
    {
        if (!items.Remove(item)) return false;
        ItemsRemoved?.Invoke(this, new ItemsEventArgs<T>(new[] { item }));
        return true;
    }

    public void Clear()
    {
        var removed = new List<T>(items);
        items.Clear();
        if (removed.Count > 0)
            ItemsRemoved?.Invoke(this, new ItemsEventArgs<T>(removed));
    }

    public int IndexOf(T item) => items.IndexOf(item);

    public void Sort(IComparer<T> comparer) => items.Sort(comparer);

    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void Dispose()
    {
        ItemsAdded = null;
        ItemsRemoved = null;
        items.Clear();
    }
}

/// <summary>
/// The items an ItemList added or removed.
/// </summary>
public sealed class ItemsEventArgs<T>
{
    public ItemsEventArgs(IEnumerable<T> items)
    {
        Items = items;
    }

    public IEnumerable<T> Items { get; }
}
