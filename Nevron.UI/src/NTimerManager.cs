using System;
using System.Windows.Forms;
using System.Collections;


namespace Nevron.UI
{
	/// <summary>
	/// This class manages Timers
	/// Allow you to get callback of some class
	/// </summary>
	public sealed class NTimerManager
	{
		#region Fields
		/// <summary>
		/// The keys are callback objects with their own equality; each value is a TimerVector.
		/// </summary>
		internal Hashtable CallBackTable;

		#endregion
		#region Constuctors
		private NTimerManager()
		{
			this.CallBackTable = new Hashtable();
		}
		#endregion

		#region StartTimer

		/// <summary>
		/// Starts a timer for the callback. Code and reason together identify the timer, so a
		/// duplicate pair is ignored and keeps its original interval.
		/// </summary>
		public void StartTimer(INTimerCallBack callBack, int interval, int code, string reason)
		{
			//We could have one Timer per client class
			TimerVector tVector;

			if(!this.CallBackTable.ContainsKey(callBack))
			{
				tVector = new TimerVector();
				this.CallBackTable.Add(callBack, tVector);
			}
			else
			{
				tVector = (TimerVector)CallBackTable[callBack];
			}

			NTimer t = tVector.FindElement(code, reason);
			if(t != null)
			{
				//Timer or code and reason already exist, and we simply cannot add it
				return;
			}
			
			//We could have more than one timer with different code and reason
						
			t = new NTimer();
			tVector.Timers.Add(t);
			
			t.Interval = interval;
			t.Code = code;
			t.Reason = reason;

			// Every timer of one callback goes to the same OnTimerTick. The handler tells them
			// apart by the sender's Code and Reason.
			t.Tick += new System.EventHandler(callBack.OnTimerTick);

			// start
			t.Start();
		}
		#endregion
		#region StopTimer

		public void StopTimer(INTimerCallBack callBack, int code, string reason)
		{
			// An unknown callback gives null from the Hashtable indexer, so the call does nothing.
			TimerVector tVector = (TimerVector)CallBackTable[callBack];
			if(tVector == null)
			{
				return;
			}
			
			NTimer t = tVector.FindElement(code, reason);
			if(t != null)
			{
				tVector.Timers.Remove(t);
				t.Dispose();
			}

			//We have just find our timer, so hash that hold it is empty
			if(tVector.Timers.Count <= 0)
			{
				this.CallBackTable.Remove(callBack);
			}
		}
		#endregion
		#region StopAll

		public void StopAll(INTimerCallBack callBack)
		{
			TimerVector tVector = (TimerVector)CallBackTable[callBack];
			if(tVector == null)
			{
				return;
			}

			// The timers are disposed before the entry is removed.
			tVector.StopAllTimers();
			this.CallBackTable.Remove(callBack);
		}
		#endregion
		
		#region HasStartedTimer
		/// <summary>
		/// True while the callback has at least one timer on record.
		/// </summary>
		public bool HasStartedTimer(INTimerCallBack callBack)
		{
			return this.CallBackTable.ContainsKey(callBack);
		}
		#endregion
		
		#region Static Fields
		public static readonly NTimerManager Instance = new NTimerManager();
		#endregion
	}
	
	internal class TimerVector
	{
		#region Construktors
		internal TimerVector()
		{
			this.Timers = new ArrayList();
		}

		#endregion
		#region FindElement
		/// <summary>
		/// A linear search. Reason is compared by string value, and null only matches null.
		/// </summary>
		internal NTimer FindElement(int code, string reason)
		{
			int size = Timers.Count;
			NTimer nt;
			for(int i = 0; i < size; i++)
			{
				nt = (NTimer)Timers[i];
				if(nt.Code == code && nt.Reason == reason)
					return nt;
			}
			return null;
		}
		#endregion
		#region StopAllTimers
		internal void StopAllTimers()
		{
			int size = Timers.Count;
			NTimer nt;
			for(int i = 0; i < size; i++)
			{
				nt = (NTimer)Timers[i];
				nt.Dispose();
			}
			Timers.Clear();
		}
		#endregion

		internal ArrayList Timers;
	}

	/// <summary>
	/// Desc:	This class extends Timer component in order to inject some
	///			interace to Timer component
	/// </summary>
	public class NTimer : System.Windows.Forms.Timer
	{
		#region Fields
		public int Code;
		public string Reason;
		#endregion

		public NTimer()
		{
		}
	}
}
