using System.Collections.Generic;
using System;

/// <summary>事件字典
/// </summary>
public class EventDictionary<ID>
{
	/// <summary>所有注册对象
	/// </summary>
	Dictionary<ID, Action> mBuffer;

	/// <summary>
	/// Instances are obtained only through Create.
	/// </summary>
	private EventDictionary ()
	{
		mBuffer = new Dictionary<ID, Action> ();
	}

	/// <summary>创建事件管理对象
	/// </summary>
	/// <returns></returns>
	public static EventDictionary<ID> Create ()
	{
		return new EventDictionary<ID> ();
	}

    /// <summary>注册事件
    /// </summary>
    /// <param name="id"></param>
    /// <param name="act"></param>
	public void RegistEvent (ID id, Action act)
	{
		// Handlers for the same id join one multicast delegate in registration order. Adding the
		// same handler twice runs it twice.
		if(mBuffer.ContainsKey(id))
		{
			mBuffer [id] = mBuffer [id]+act;
		}
		else
		{
			mBuffer.Add (id, act);
		}
	}

    /// <summary>移除事件
    /// </summary>
    /// <param name="id"></param>
    /// <param name="act"></param>
    public void RemoveEvent(ID id, Action act)
    {
        if (mBuffer.ContainsKey(id))
        {
            // Subtraction removes the last matching occurrence. When none remain, the key is
            // dropped, so Execute on it does nothing.
            mBuffer[id] = mBuffer[id] - act;
            if (mBuffer[id] == null)
                mBuffer.Remove(id);
        }
    }

    /// <summary>执行刷新
    /// </summary>
    /// <param name="id"></param>
    public void Execute (ID id)
	{
		if(mBuffer.ContainsKey(id))
		{
			// Handlers run synchronously in order, and an exception skips the rest.
			mBuffer [id]();
		}
	}
}

/// <summary>事件字典
/// </summary>
public class EventDictionary<ID, Param>
{
	/// <summary>所有注册对象
	/// </summary>
	Dictionary<ID, Action<Param>> mBuffer;

	private EventDictionary ()
	{
		mBuffer = new Dictionary<ID, Action<Param>> ();
	}

	/// <summary>创建事件管理对象
	/// </summary>
	/// <returns></returns>
	public static EventDictionary<ID, Param> Create ()
	{
		return new EventDictionary<ID, Param> ();
	}

	/// <summary>注册事件
	/// </summary>
	/// <param name="id"></param>
	/// <param name="act"></param>
	public void RegistEvent (ID id, Action<Param> act)
	{
		// Null handlers are ignored here, so an entry never starts as null.
		if(act==null)
		{
			return;
		}

		if(mBuffer.ContainsKey(id))
		{
			mBuffer [id] = mBuffer [id]+act;
		}
		else
		{
			mBuffer.Add (id, act);
		}
	}

	/// <summary>移除事件
	/// </summary>
	/// <param name="id"></param>
	/// <param name="act"></param>
	public void RemoveEvent(ID id, Action<Param> act)
	{
		if(mBuffer.ContainsKey(id))
        {
            mBuffer[id] = mBuffer[id] - act;
            if(mBuffer[id]==null)
                mBuffer.Remove(id);
        }
	}

	/// <summary>执行刷新
	/// </summary>
	/// <param name="id"></param>
	public void Execute (ID id, Param p)
	{
		if(mBuffer.ContainsKey(id))
		{
			mBuffer [id](p);
		}
	}
		
	public void Clear()
	{
		mBuffer.Clear ();
	}
}
