/*
 * Holds a list of PrintLayout items that can be replaced; it starts empty, and callers get the
 * live list, not a copy.
 */
using System.Collections.Generic;

public sealed class ItemHolder
{
	private List<PrintLayout> items;

	public ItemHolder()
	{
		this.SetItems(new List<PrintLayout>());
	}

	public List<PrintLayout> GetItems()
	{
		return items;
	}

	public void SetItems(List<PrintLayout> items)
	{
		this.items = items;
	}
}
