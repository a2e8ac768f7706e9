using System;
using Obbelia.GraphicsElement;

namespace Obbelia.GraphicsElement
{
	/// <summary>
	/// Easing function in Robert Penner's form: elapsed time t, start value b, change c and
	/// duration d. It gives b at t = 0 and b + c at t = d.
	/// </summary>
	public delegate float tweeningFunction(float t, float b, float c, float d);
}

namespace tweener
{
	/// <summary>
	/// Runs from one value to another over duration ms with an easing function once start is
	/// called, then stays at the end value. Before start it reads the start value.
	/// </summary>
	public class ATweener
	{
		private readonly float mFrom;
		private readonly float mChange;
		private readonly float mDuration;
		private readonly tweeningFunction mFunction;
		private float mElapsed;
		private float mPosition;
		private bool mRunning;

		public ATweener (float from, float to, float duration, tweeningFunction function)
		{
			mFrom = from;
			mChange = to - from;
			mDuration = duration;
			mFunction = function;
			mPosition = from;
		}

		/// <summary>
		/// Starts over from the start value.
		/// </summary>
		public void start() {
			mElapsed = 0f;
			mPosition = mFrom;
			mRunning = true;
		}
		public void update(TimeSpan gameTime) {
			if (!mRunning) {
				return;
			}
			mElapsed += (float)gameTime.TotalMilliseconds;
			if (mElapsed >= mDuration) {
				mElapsed = mDuration;
				mPosition = mFrom + mChange;
				mRunning = false;
				return;
			}
			mPosition = mFunction(mElapsed, mFrom, mChange, mDuration);
		}
		public float position {
			get{ return mPosition; }
		}
		/// <summary>
		/// True from start until the duration has passed.
		/// </summary>
		public bool isRunning() {
			return mRunning;
		}
		public static implicit operator float(ATweener p) {
			return p.mPosition;
		}
	}

	public static class exponential
	{
		public static float easeOut(float t, float b, float c, float d) {
			if (t >= d) {
				return b + c;
			}
			return c * (float)(1.0 - Math.Pow(2.0, -10.0 * t / d)) + b;
		}
		public static float easeInOut(float t, float b, float c, float d) {
			if (t <= 0f) {
				return b;
			}
			if (t >= d) {
				return b + c;
			}
			t /= d / 2f;
			if (t < 1f) {
				return c / 2f * (float)Math.Pow(2.0, 10.0 * (t - 1f)) + b;
			}
			return c / 2f * (float)(2.0 - Math.Pow(2.0, -10.0 * (t - 1f))) + b;
		}
	}

	/// <summary>
	/// Overshoots and springs about the end value; the amplitude is c and the period 0.3 of d
	/// (0.45 of d for easeInOut).
	/// </summary>
	public static class elastic
	{
		public static float easeOut(float t, float b, float c, float d) {
			if (t <= 0f) {
				return b;
			}
			if (t >= d) {
				return b + c;
			}
			t /= d;
			double p = d * 0.3;
			double s = p / 4.0;
			return (float)(c * Math.Pow(2.0, -10.0 * t) * Math.Sin((t * d - s) * (2.0 * Math.PI) / p)) + c + b;
		}
		public static float easeInOut(float t, float b, float c, float d) {
			if (t <= 0f) {
				return b;
			}
			if (t >= d) {
				return b + c;
			}
			t /= d / 2f;
			double p = d * (0.3 * 1.5);
			double s = p / 4.0;
			t -= 1f;
			double wave = c * Math.Pow(2.0, -10.0 * Math.Abs(t)) * Math.Sin((t * d - s) * (2.0 * Math.PI) / p);
			if (t < 0f) {
				return (float)(-0.5 * wave) + b;
			}
			return (float)(0.5 * wave) + c + b;
		}
	}

	public static class bounce
	{
		public static float easeOut(float t, float b, float c, float d) {
			if (t >= d) {
				return b + c;
			}
			t /= d;
			if (t < 1f / 2.75f) {
				return c * (7.5625f * t * t) + b;
			}
			if (t < 2f / 2.75f) {
				t -= 1.5f / 2.75f;
				return c * (7.5625f * t * t + 0.75f) + b;
			}
			if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return c * (7.5625f * t * t + 0.9375f) + b;
			}
			t -= 2.625f / 2.75f;
			return c * (7.5625f * t * t + 0.984375f) + b;
		}
	}

	public static class quartic
	{
		public static float easeIn(float t, float b, float c, float d) {
			t /= d;
			return c * t * t * t * t + b;
		}
	}

	public static class quintic
	{
		public static float easeInOut(float t, float b, float c, float d) {
			t /= d / 2f;
			if (t < 1f) {
				return c / 2f * t * t * t * t * t + b;
			}
			t -= 2f;
			return c / 2f * (t * t * t * t * t + 2f) + b;
		}
	}
}
