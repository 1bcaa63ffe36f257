using System;

namespace Infragistics
{
    /// <summary>
    /// One timer with three modes: time-based progress, delay-then-fire, and frame-counting.
    /// Running timers register with their context's CPTimerManager so they can be stopped together.
    /// </summary>
    public class CPTimer : AnimationHelperBase
    {
		private object _timer = null;
		private double _duration;
		private double _startTime;
		
		private AnimationTickBlock _callback;
		private ExecutionBlock _completeCallback;
		private IntBlock _frameCallback;
	
		private bool _repeats;
		private bool _usingInterval;

		private int _ticks;
		private int _numberOfFrames;

        private string _refId;
		public CPTimer(string contextId) : base(contextId)
		{
            _refId = NativeStringUtility.GenerateUID();
		}

		public CPTimer() : base(null)
		{
            _refId = NativeStringUtility.GenerateUID();
		}

        public string UniqueId 
        {
            get { return _refId; }
        }

		/// <summary>
		/// Begins firing action several times per second for the given duration.
		/// </summary>
		/// <param name="duration"></param>
		/// <param name="action"></param>
		public void StartAnimationTimer(double duration, AnimationTickBlock action)
		{
			this.StartAndFireBetweenIntervals(duration, false, action, null);
		}

		/// <summary>
		/// Begins firing action several times per second for the given duration, and then does an additional fire on the timerComplete block at the end.
		/// </summary>
		/// <param name="duration"></param>
		/// <param name="action"></param>
		/// <param name="timerComplete"></param>
		public void StartAnimationTimer(double duration, AnimationTickBlock action, ExecutionBlock timerComplete)
		{
			this.StartAndFireBetweenIntervals(duration, false, action, timerComplete);
		}

		/// <summary>
		/// Fires action on a schedule where we wait for the given duration before firing the action. We repeat this.
		/// </summary>
		/// <param name="duration"></param>
		/// <param name="action"></param>
		public void StartRepeatingTimer(double duration, ExecutionBlock action)
		{
			// A no-op progress callback makes Tick take the time path, so action only runs as the
			// complete callback when each interval ends.
			this.StartAndOnlyFireOnInterval(duration, true, delegate(double d){return;}, action);
		}

        /// <summary>
		/// Waits for the given interval and then fires action once.
		/// </summary>
		/// <param name="interval"></param>
		/// <param name="action"></param>
		public void StartAndFireOnce(double interval, ExecutionBlock action)
		{
			this.StartAndOnlyFireOnInterval(interval, false, delegate(double d){return;}, action);
		}

	    public void StartContinuousAnimationTimer(ExecutionBlock action)
	    {
		    // 0 frames means we're not "using ticks", we're just using time, so this count is actually ticks:
		    this.StartUsingFrames(0, true, (IntBlock) null, action);
	    }

		/// <summary>
		/// Starts running a Timer that will fire a set number of times matching the given frameCount. Each time this timer is fired, the frameBlock will be called with the current frame.
		/// When all frames have been fired, the timerComplete callback will happen and if repeat is true, we'll start this all over again.
		/// </summary>
		/// <param name="frameCount"></param>
		/// <param name="repeat"></param>
		/// <param name="frameBlock"></param>
		/// <param name="timerComplete"></param>
		public void StartUsingFrames(int frameCount, bool repeat, IntBlock frameBlock, ExecutionBlock timerComplete)
		{
			this.StartUsingFrames(frameCount, repeat, frameBlock, timerComplete, 0);
		}

		/// <summary>
		/// Starts running a Timer that will fire a set number of times matching the given frameCount. Each time this timer is fired, the frameBlock will be called with the current frame.
		/// When all frames have been fired, the timerComplete callback will happen and if repeat is true, we'll start this all over again.
		/// Each fire occurs after the specified frameDelay
		/// </summary>
		/// <param name="frameCount"></param>
		/// <param name="repeat"></param>
		/// <param name="frameBlock"></param>
		/// <param name="timerComplete"></param>
		/// <param name="frameDelay"></param>
		public void StartUsingFrames(int frameCount, bool repeat, IntBlock frameBlock, ExecutionBlock timerComplete, int frameDelay)
		{
			// Mode fields are set before Stop, which leaves them alone; Stop then clears the
			// callback so Tick takes the frame path.
			this._usingInterval = false;
			this._numberOfFrames = frameCount;
			this._ticks = 0;


			this.Stop();

			this._repeats = repeat;
			this._frameCallback = frameBlock;
			this._completeCallback = timerComplete;

			this._startTime = this.GetCurrentTime();
			if ( frameDelay <= 0 )
			{
				this._duration = 0;
				this._timer = this.NextTimer();
			}
			else
			{
				// frameDelay is in milliseconds; NextTimer is given seconds.
				this._duration = frameDelay;
				this._timer = this.NextTimer(this._duration / 1000.0);
			}

			if ( this.ContextId != null)
			{
				CPTimerManager.Manager(this.ContextId).AddRunningTimer(this);
			}
		}

		public bool IsActive
		{
			get
			{
				return this._timer != null;
			}
		}

		private void StartAndFireBetweenIntervals(double duration, bool repeats, AnimationTickBlock action, ExecutionBlock timerComplete)
		{
			this._numberOfFrames = -1;
			this._usingInterval = false;
			this._ticks = 0;
			this.Stop();

			this._repeats = repeats;
			// Stored in milliseconds; Tick divides elapsed time by it, and restarts divide by 1000
			// again.
			this._duration = duration * 1000;// convert to milliseconds. 
			this._callback = action;
			this._completeCallback = timerComplete;
			this._startTime = this.GetCurrentTime();
			this._timer =  this.NextTimer();

			if ( this.ContextId != null)
			{
				CPTimerManager.Manager(this.ContextId).AddRunningTimer(this);
			}
		}

		private void StartAndOnlyFireOnInterval(double interval, bool repeats, AnimationTickBlock action, ExecutionBlock timerComplete)
		{
			this._numberOfFrames = -1;
			this._usingInterval = true;
			this._ticks = 0;

			this.Stop();

			this._repeats = repeats;
			this._duration = interval * 1000;//convert to milliseconds;
			this._callback = action;
			this._completeCallback = timerComplete;
			this._startTime = this.GetCurrentTime();
			// Unlike the in-between variant, the first timer waits the whole interval.
			this._timer =  this.NextTimer(interval);

			if ( this.ContextId != null)
			{
				CPTimerManager.Manager(this.ContextId).AddRunningTimer(this);
			}
		}


		public double GetNow()
		{
			return this.GetCurrentTime();
		}

		protected override void Tick()
		{			
			base.Tick();
			this._ticks++;
			AnimationTickBlock callback = this._callback;
			// If we're using a callback block, this is not a frames-based call, so evaluate percentage. 
			if ( callback != null && this._timer != null)
			{
				// Progress is clamped to 1 so the final callback gets exactly 1, which triggers
				// completion below.
				double percentage = Math.Min((this.GetCurrentTime() - _startTime)/_duration, 1);

				callback(percentage);

				if ( percentage == 1)
				{
				    if (this._completeCallback != null)
				    {
					    this._completeCallback();
                    }
					
					// The underlying timer is dropped before restarting; the restart calls Stop,
					// which would clear _callback, so this relies on passing the fields as
					// arguments.
					this.StopInternal();
				
					// repeat means run again - in this case we simply set up time relative to new time point and run timer again as soon as possible
					if ( this._repeats)
					{
						// Now start this timer over
						if ( this._usingInterval)
						{
							this.StartAndOnlyFireOnInterval(_duration/1000, _repeats, _callback, _completeCallback);
						}
						else
						{
							this.StartAndFireBetweenIntervals(_duration/1000, true, _callback, _completeCallback);
						}					
					}
					else
					{
						this._callback = null;
						this._completeCallback = null;
					}
				}
			}
				// If this is frames-based, we will want to animate ever 1/60th of a second for x more iterations
			else if ( this._numberOfFrames >= 0 && this._timer != null)
			{			
				int ticks = this._ticks;
			
				// Fires frameCount+1 ticks before completing: tick 1 reports frame 0, so frames
				// run 0..frameCount.
				if (this._ticks > this._numberOfFrames) 
				{
					if ( this._completeCallback != null)
					{
						this._completeCallback();
					}

					if ( this._repeats)
					{
						// Repeats keep the same registration and delay without going through Stop.
						this._ticks = 0;
						this.StopInternal();
						// If we have a pause in between frames, set that up
						if ( this._duration > 0)
						{
							this._timer = this.NextTimer(this._duration/1000);
						}
						else
						{
							this._timer = this.NextTimer();
						}
					}
					else
					{
						this.Stop();							
					}	
				}
				else
				{
					// CAREFUL: this is on purpose! This code is buggy in 9.2, and it already shipped and extensions are already coded to do it this way, 
					// so now we have to decrement here or the first tick is lost and all other handlers are off by one tick. 
					int realTick = ticks - 1;
					IntBlock timerTickBlock = this._frameCallback;
					if ( timerTickBlock != null )
					{
						timerTickBlock(realTick);
					}
				}
			}
			else
			{
				// Stop any running timers now:
				this.Stop();
			}
		}
		
		/// <summary>
		/// Releases only the platform timer; callbacks and registration stay.
		/// </summary>
		private void StopInternal()
		{
			if ( this._timer != null)
			{
				StopTimer(this._timer);
				this._timer = null;
			}
		}

		/// <summary>
		/// Also unregisters from the context, unless the manager is ignoring updates during context
		/// removal.
		/// </summary>
		public void Stop()
		{
			this.StopInternal();
			this._callback = null;
			this._repeats = false;

			if ( this.ContextId != null)
			{
				CPTimerManager.Manager(this.ContextId).RemoveRunningTimer(this.UniqueId);
			}
		}

    }
}
