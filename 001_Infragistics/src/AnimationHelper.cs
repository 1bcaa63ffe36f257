/*
 * Turns elapsed time into a progress value that runs from 0 to 1 and reports each change to a
 * delegate. Start and StartWhereWeLeftOff read the duration from the delegate, record a start time
 * and ask the base class for a timer. Each Tick maps the elapsed time through the chosen easing
 * curve into _percent and calls AnimationTick when the value changed. Once the elapsed time
 * reaches the duration, Tick stops the timer and calls AnimationFinished. Stop only releases the
 * timer, so _percent keeps its last value and a later resume can use it.
 */
using System;

namespace Infragistics
{
    public class AnimationHelper : AnimationHelperBase
    {
        private double _percent;
        /// <summary>
        /// Time origin taken from GetCurrentTime. A resume moves it earlier so that elapsed time
        /// includes the part already played.
        /// </summary>
        private double _startTime;
        /// <summary>
        /// Timer handle from NextTimer. It is non-null only while running, and IsCurrentlyAnimating
        /// reads it.
        /// </summary>
        private object _timer;
        /// <summary>
        /// Duration captured at each start, so a new delegate duration takes effect only on the
        /// next start.
        /// </summary>
        private double _currentDuration;
        private bool _isDone;
        private AnimationType _animationType;
        /// <summary>
        /// Counts ticks that changed _percent. It is reset on each start.
        /// </summary>
        private int _ticks;
        /// <summary>
        /// Supplies the duration and receives the tick and finish callbacks. It must be set before
        /// Start, because Start calls it directly.
        /// </summary>
        [Weak]
        private AnimationHelperDelegate _delegate;

        public AnimationHelper(string contextId, AnimationHelperDelegate animationDelegate, AnimationType animationType)
            :base(contextId)
        {
            _delegate = animationDelegate;
            _percent = 0;
            _animationType = animationType;
        }

		public void SetAnimationType(AnimationType at) {
            _animationType = at;
        }

        public AnimationHelper(string contextId, AnimationHelperDelegate animationDelegate)
            :this(contextId, animationDelegate, DefaultAnimationType)
        {
        }

        public static AnimationType DefaultAnimationType => AnimationType.EaseOut;

        public void Start()
        {
            _ticks = 0;
            _isDone = false;
            _currentDuration = _delegate.AnimationDuration();
            // Releases any running timer before a new one is assigned, so the old handle is not
            // overwritten while still live.
            Stop();
            _percent = 0.0;
            _startTime = GetCurrentTime();
            _timer = NextTimer();
        }

        public void StartWhereWeLeftOff()
        {
            _ticks = 0;
            _isDone = false;
            _currentDuration = _delegate.AnimationDuration();

            // Uses the current percent as the fraction of time already done. For example, duration 400 and
            // percent 0.25 give 400 * 0.25 = 100, so elapsed time starts at 100. At 0 or 1 it
            // restarts from the beginning.
            double alreadyDoneTime = _currentDuration * (
                _percent == 0 || _percent == 1 
                    ? 0 
                    : _percent);

            // A finished run replays from the start, so Percent drops back to 0.
            if(_percent == 1)
            {
                _percent = 0;
            }

            Stop();

            _startTime = GetCurrentTime();
            // Elapsed time is now minus start, so it begins at alreadyDoneTime. For example, 100
            // ms are already counted out of 400.
            _startTime -= alreadyDoneTime;

            _timer = NextTimer();
        }

        public void Stop()
        {
            if (_timer != null)
            {
                StopTimer(_timer);
                _timer = null;
            }
        }

        private double GetValueForCurrentTime(double timeElapsed)
        {
            if (timeElapsed >= _currentDuration)
            {
                return 1;
            }

            // Scaled parabola with x = t/d and c = 1/(a+b) = 1/0.75, which brings x=1 to exactly
            // 1. At x=0.5: (-0.1875+0.75)*1.333 = 0.75.
            if (_animationType == AnimationType.SlingShot)
            {
                double a = -.75;
                double b = 1.5;
                double c = 1 / (a * Math.Pow(1, 2) + b * 1);
                return 1 
                        * c 
                        * (
                        a * Math.Pow(timeElapsed / _currentDuration, 2) 
                        + 
                         b * (timeElapsed / _currentDuration)
                    );
            }
            else if (_animationType == AnimationType.EaseOut)
            {
		        double t = timeElapsed,
                    b = 0,
                    c = 1,
                    d = _currentDuration;
                        // The assignment inside the expression sets t to t/d - 1 before the later
                        // reads of t, so this computes (x-1)^3+1. At x=0.5 it gives 0.875.
                        return c * ((t = t / d - 1) * t * t + 1) + b;
            }
            else if (_animationType == AnimationType.EaseOutBack)
            {
                // With x=0.5: 1 - 2.70158*0.125 + 1.70158*0.25 ≈ 1.088. This curve can exceed 1
                // before it settles.
                double s = 1.70158;
                double s1 = s + 1;
                double t = timeElapsed / _currentDuration;
                return 1 + s1 * Math.Pow(t - 1, 3) + s * Math.Pow(t - 1, 2);
            } 
            else if (_animationType == AnimationType.Linear)
            {
                 return timeElapsed / _currentDuration;
            }

            return 1;
        }
	    
        /// <summary>
        /// Bernstein form with t = currentTime / the duration from the last start. With p0..p3 = 0,
        /// 0.1, 0.9, 1 and t=0.5: 0.375*0.1 + 0.375*0.9 + 0.125*1 = 0.5.
        /// </summary>
        public double CubicBezier(double currentTime, double p0, double p1, double p2, double p3)
        {
          
            double t = currentTime / _currentDuration;
            double u = 1 - t;
            return Math.Pow(u, 3) * p0 +
                    3 * Math.Pow(u, 2) * t * p1 +
                    3 * u * Math.Pow(t, 2) * p2 +
                    Math.Pow(t, 3) * p3;
        }

        protected override void Tick()
        {
            if (!_isDone)
            {
                double oldPercent = _percent;
                double timeElapsed = GetCurrentTime() - _startTime;
                _percent = GetValueForCurrentTime(timeElapsed);
                if (oldPercent != _percent)
                {
                    _ticks++;
                    _delegate.AnimationTick(_percent);
                }

                // Uses raw elapsed time, so the final AnimationTick(1) fires before
                // AnimationFinished. _isDone then blocks any later ticks.
                if (timeElapsed >= _currentDuration)
                {
                    _isDone = true;
                    Stop();
                    _delegate.AnimationFinished();
                }
            }
        }

        public double Percent => _percent;

        public bool IsCurrentlyAnimating => _timer != null;
    }
}
