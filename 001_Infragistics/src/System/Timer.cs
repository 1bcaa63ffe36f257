/*
 * Adapts System.Timers.Timer to expose a Tick event and a TimeSpan Interval; the constructor
 * forwards every Elapsed to Tick.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Timers;

namespace System
{
    public class Timer : Timers.Timer
	{
		public event EventHandler Tick;

		public Timer() : base()
		{
			this.Elapsed += new ElapsedEventHandler(Timer_Tick);
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			if (this.Tick != null)
				this.Tick(sender, e);
		}

		public TimeSpan Interval
		{
			get { return TimeSpan.FromMilliseconds(base.Interval); }
			set
			{
				// A zero span becomes 1 ms because the base timer rejects intervals that are not
				// greater than zero.
				if (value.TotalMilliseconds == 0)
					base.Interval = 1;
				else
					base.Interval = value.TotalMilliseconds;
			}
		}
	}
}
