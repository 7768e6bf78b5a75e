/*
 * Runs iterator-based routines cooperatively by stepping each queued routine once per call to
 * Execute. StartCoroutine adds to a pending list under a lock, and Execute moves pending routines
 * into the active list before stepping them. A routine that yields another Coroutine waits on that
 * inner one, which is stepped in its place until it finishes.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// C#自带协成
/// *yield是让出当下协程
///  协程只是挂起实际还在主线程上
///  自定义协成需要里面的协成也返回CoroutineManager.Coroutine
/// </summary>
public class CoroutineManager
{
	/// <summary>
	/// 一种可以在主线程同个时间点启动的异步管理器!?
	/// </summary>
	#region Coroutine implementation
	public class Coroutine
	{
		public static Coroutine g_Current = null; //这是主线程的单例
		internal IEnumerator m_Routine;

		public Coroutine()
		{
		}

		public Coroutine(IEnumerator routine)
		{
			m_Routine = routine;
		}

		internal IEnumerator Routine
		{
			get { return m_Routine; }
		}

		public bool Execute()
		{
			Coroutine rPrev = g_Current;
			// g_Current names the routine being stepped and is restored afterwards, so when a
			// nested Execute returns, the outer routine is current again.
			g_Current = this; //指向自身进行挂起共享
			// If the last yielded value is a Coroutine, that inner routine is stepped instead. The
			// outer routine calls MoveNext in the same tick the inner one reports it has finished.
			Coroutine rIn = m_Routine.Current as Coroutine;
			bool bResult;
			if (rIn != null)
				bResult = rIn.Execute() || m_Routine.MoveNext();
			else if (m_Routine.MoveNext())
				bResult = true;
			else
				bResult = false;
			g_Current = rPrev;
			return bResult;
		}
	}
	#endregion

	List<Coroutine> m_Coroutines = new List<Coroutine>();
	object m_Locker = new object();
	List<Coroutine> m_NewCoroutines = new List<Coroutine>();

	public CoroutineManager()
	{
	}

	public int Count
	{
		get { lock (m_Locker) return m_NewCoroutines.Count + m_Coroutines.Count; }
	}

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		Coroutine rTmp = new Coroutine(routine);
		lock (m_Locker)
			m_NewCoroutines.Add(rTmp);
		return rTmp;
	}

	/// <summary>
	/// 执行主线程挂起的协成列表
	/// </summary>
	/// <returns></returns>
	public bool Execute()
	{
		lock (m_Locker)
		{
			m_Coroutines.AddRange(m_NewCoroutines);
			m_NewCoroutines.Clear();
		}

		// Routines started during this loop land in the pending list and first run on the next
		// Execute.
		for (int i = 0; i < m_Coroutines.Count; ++i)
		{
			Coroutine rTmp = m_Coroutines[i];

			//执行结束
			if (!rTmp.Execute())
			{
				// Decrementing i keeps the loop on the element that slides into the removed slot.
				m_Coroutines.RemoveAt(i--);
			}
		}
		return Count > 0;
	}

	public bool HaveCoroutine(Coroutine co)
	{
		lock (m_Locker)
			return m_NewCoroutines.Contains(co) || m_Coroutines.Contains(co);
	}
}
