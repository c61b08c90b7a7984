/*
 * Event data that carries a single integer index, fixed when it is constructed.
 */
using System;

public sealed class IndexEventArgs : EventArgs
{
	private int index;

	public IndexEventArgs(int index)
	{
		this.SetIndex(index);
	}

	public int Index()
	{
		return index;
	}

	private void SetIndex(int value)
	{
		index = value;
	}
}
