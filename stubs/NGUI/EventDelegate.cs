// Stand-in for NGUI's EventDelegate, written for this project: a callback kept in a widget's event list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	/// <summary>Runs the callback; false if there is none.</summary>
	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	/// <summary>Runs every delegate of the list, in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		// A callback may add or remove entries while the list runs.
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	/// <summary>Adds the callback unless the list already has it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
			if (del != null && del.mCallback == callback) return del;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && list[i].mCallback == callback)
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
