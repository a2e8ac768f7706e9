using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.GraphicsElement
{

	/// <summary>
	/// Phase from 0 to 1 that wraps. Speed is the period in milliseconds, so with speed 500 the
	/// value reaches 0.5 after 250 ms.
	/// </summary>
	public class AAnimation
	{

		private float mSpeed;
		private float mDiff;

		public AAnimation (float speed)
		{
			mSpeed = 1.0f / speed;
		}
		

		public void update(TimeSpan gameTime) {
			mDiff += mSpeed * (float)gameTime.TotalMilliseconds;
			// Wraps to 0 and drops any overshoot past 1.
			if (mDiff > 1.0f) {
				mDiff = 0f;
			}
		}
		public static implicit operator float(AAnimation p) {
			return p.mDiff;
		}
	}

	/// <summary>
	/// Ping-pongs 0→1→0 forever, starting forward. Each leg takes speed ms.
	/// </summary>
	public class AAnimationLoop
	{
		protected enum ETypeState : int
		{
			forward,
			backward
		}
		private float m_speed;
		private float m_diff;
		private ETypeState m_state;
		

		public AAnimationLoop (float speed)
		{
			m_speed = 1.0f / speed;
		}

		public void update(TimeSpan gameTime) {
			switch (m_state) {
				case ETypeState.forward:
			
					m_diff += m_speed * (float)gameTime.TotalMilliseconds;
					if (m_diff > 1.0f) {
						m_diff = 1f;
						m_state = ETypeState.backward;
					}
				break;
				case ETypeState.backward:
					m_diff -= m_speed * (float)gameTime.TotalMilliseconds;
					if (m_diff < 0f) {
						m_diff = 0f;
						m_state = ETypeState.forward;
					}
				break;
			}
		}
		public static implicit operator float(AAnimationLoop p) {
			return p.m_diff;
		}
	}
	/// <summary>
	/// Makes one up-and-down pass after startOnce. Starts stopped (the enum default) and stays at 0
	/// until then.
	/// </summary>
	public class AAnimationLoopOnce
	{
		protected enum ETypeState : int {
			stop,
			forward,
			backward
		}
		private float m_speed;
		private float m_diff;
		private ETypeState m_state;
		

		public AAnimationLoopOnce (float speed)
		{
			m_speed = 1.0f / speed;
		}

		public void update(TimeSpan gameTime) {
			switch (m_state) {
				case ETypeState.forward:
			
					m_diff += m_speed * (float)gameTime.TotalMilliseconds;
					if (m_diff > 1.0f) {
						m_diff = 1f;
						m_state = ETypeState.backward;
					}
				break;
				case ETypeState.backward:
					m_diff -= m_speed * (float)gameTime.TotalMilliseconds;
					if (m_diff < 0f) {
						m_diff = 0f;
						m_state = ETypeState.stop;
					}
				break;
			}
		}
		public void startOnce(){
			m_state = ETypeState.forward;
		}
		public bool isStop {
			get{
				if (m_state != ETypeState.stop) {
					return false;
				}
				return true;
			}
		}
		public static implicit operator float(AAnimationLoopOnce p) {
			return p.m_diff;
		}
	}
	/// <summary>
	/// Rises from 0 to 1 once. When it stops it reads 0 again, not 1.
	/// </summary>
	public class AAnimationOnce
	{
		protected enum ETypeState : int {
			stop,
			forward
		}
		private float m_speed;
		private float m_diff;
		private ETypeState m_state;

		public AAnimationOnce (float speed)
		{
			m_speed = 1.0f / speed;
		}

		public void update(TimeSpan gameTime) {
			switch (m_state) {
				case ETypeState.forward:
			
					m_diff += m_speed * (float)gameTime.TotalMilliseconds;
					if (m_diff > 1.0f) {
						m_diff = 0f;
						m_state = ETypeState.stop;
					}
				break;
			}
		}
		public void startOnce() {
			m_state = ETypeState.forward;
		}
		/// <summary>
		/// Changes the duration but keeps the current value, so a run in progress continues from
		/// where it is.
		/// </summary>
		public void startOnce(float speed) {
			m_speed = 1.0f / speed;
			m_state = ETypeState.forward;
		}
		public void reset(){
			m_diff = 0.0f;
			m_state = ETypeState.stop;
		}
		public bool isStop(){
			if (m_state != ETypeState.stop) {
				return false;
			}
			return true;
		}
		public static implicit operator float(AAnimationOnce p) {
			return p.m_diff;
		}
	}
	/// <summary>
	/// Runs an angle from 0 to π over speed ms and outputs sin(angle·count)·sin(angle). The result
	/// is a wobble under a sine envelope, 0 at both ends.
	/// </summary>
	public class AAnimationOnceSinFade
	{
	
		protected enum ETypeState : int {
			stop,
			forward
		}
		private double mSpeed;
		private double mDiff;
		private const double cLength = Math.PI;
		private readonly double mCountAmplitude;
		private ETypeState mState;

		public AAnimationOnceSinFade (float speed,float countAmplitude)
		{
			mSpeed = cLength / speed;
			mCountAmplitude = countAmplitude;
		}

		public void update(TimeSpan gameTime) {
			switch (mState) {
				case ETypeState.forward:
					mDiff += mSpeed * gameTime.TotalMilliseconds;
					if (mDiff > cLength) {
						mDiff = 0;
						mState = ETypeState.stop;
					}
					break;
			}
		}
		public void startOnce() {
			mState = ETypeState.forward;
		}
		public void startOnce(float speed) {
			mState = ETypeState.forward;
			mSpeed = cLength / speed;
		}
		public void reset(){
			mDiff = 0;
			mState = ETypeState.stop;
		}
		public bool isStop(){
			if (mState != ETypeState.stop) {
				return false;
			}
			return true;
		}
		public static implicit operator float(AAnimationOnceSinFade p) {
			double sin = Math.Sin(p.mDiff);
			// With count 3 at the midpoint, sin(3π/2)·sin(π/2) = -1. The result stays within -1 to
			// 1.
			return (float)(Math.Sin(p.mDiff*p.mCountAmplitude) * sin);
		}

	}
	/// <summary>
	/// Value from 0 to 1 that show moves up and hide moves down, shaped by the easing function.
	/// Speed is the duration in ms. It starts hidden at 0. Hide plays the easing backwards, so a
	/// show or hide that interrupts the other goes on from the current value. A speed or easing
	/// passed to show or hide is kept for later calls.
	/// </summary>
	public class AAnimationShowTween
	{
		protected enum ETypeState : int {
			hide,
			showing,
			show,
			hiding
		}
		private float m_speed;
		private float m_diff;
		private ETypeState m_state;
		private tweeningFunction m_function;

		public AAnimationShowTween (float speed, tweeningFunction function)
		{
			m_speed = speed;
			m_function = function;
		}

		public void update(TimeSpan gameTime) {
			// A speed of 0 or less finishes on the next update.
			float step = 1f;
			if (m_speed > 0f) {
				step = (float)gameTime.TotalMilliseconds / m_speed;
			}
			switch (m_state) {
				case ETypeState.showing:
					m_diff += step;
					if (m_diff >= 1f) {
						m_diff = 1f;
						m_state = ETypeState.show;
					}
				break;
				case ETypeState.hiding:
					m_diff -= step;
					if (m_diff <= 0f) {
						m_diff = 0f;
						m_state = ETypeState.hide;
					}
				break;
			}
		}
		/// <summary>
		/// Does nothing while shown or showing, so it may be called every frame.
		/// </summary>
		public void show() {
			if (m_state == ETypeState.hide || m_state == ETypeState.hiding) {
				m_state = ETypeState.showing;
			}
		}
		public void show(float speed) {
			m_speed = speed;
			show();
		}
		/// <summary>
		/// Does nothing while hidden or hiding, so it may be called every frame.
		/// </summary>
		public void hide() {
			if (m_state == ETypeState.show || m_state == ETypeState.showing) {
				m_state = ETypeState.hiding;
			}
		}
		public void hide(float speed) {
			m_speed = speed;
			hide();
		}
		public void hide(float speed, tweeningFunction function) {
			m_speed = speed;
			m_function = function;
			hide();
		}
		/// <summary>
		/// Jumps to hidden at 0 without animating.
		/// </summary>
		public void setHide() {
			m_diff = 0f;
			m_state = ETypeState.hide;
		}
		public bool isShow() {
			return m_state == ETypeState.show;
		}
		public bool isShowing() {
			return m_state == ETypeState.showing;
		}
		public bool isHide() {
			return m_state == ETypeState.hide;
		}
		public bool isHiding() {
			return m_state == ETypeState.hiding;
		}
		public static implicit operator float(AAnimationShowTween p) {
			return p.m_function(p.m_diff, 0f, 1f, 1f);
		}
	}
	/// <summary>
	/// After start, loops (1 - cos)/2 between 0 and 1, one period every speed ms, on the phase of
	/// AAnimationLoopSin2. Starts stopped at 0. Starting again while running keeps the phase, so
	/// the value does not jump.
	/// </summary>
	public class AAnimationLoopSin : AAnimationLoopSin2
	{
		public AAnimationLoopSin (float speed) : base(speed)
		{
		}

		public static implicit operator float(AAnimationLoopSin p) {
			return (float)((1.0 - Math.Cos(p.mDiff)) * 0.5);
		}
	}
	/// <summary>
	/// Sine from -1 to 1, one period every speed ms, starting and ending at 0. start loops it;
	/// startOnce runs until the current period ends (a whole one when stopped) and then stops at 0.
	/// Starts stopped. Starting again while running keeps the phase.
	/// </summary>
	public class AAnimationLoopSin2
	{
		protected enum ETypeState : int {
			stop,
			loop,
			once
		}
		private double mSpeed;
		protected double mDiff;
		private const double cLength = Math.PI * 2.0;
		private ETypeState mState;

		public AAnimationLoopSin2 (double speed)
		{
			mSpeed = cLength / speed;
		}

		public void update(TimeSpan gameTime) {
			switch (mState) {
				case ETypeState.loop:
					mDiff = (mDiff + mSpeed * gameTime.TotalMilliseconds) % cLength;
					break;
				case ETypeState.once:
					mDiff += mSpeed * gameTime.TotalMilliseconds;
					if (mDiff >= cLength) {
						mDiff = 0;
						mState = ETypeState.stop;
					}
					break;
			}
		}
		public void start() {
			mState = ETypeState.loop;
		}
		public void start(double speed) {
			mSpeed = cLength / speed;
			mState = ETypeState.loop;
		}
		public void startOnce() {
			mState = ETypeState.once;
		}
		public static implicit operator float(AAnimationLoopSin2 p) {
			return (float)Math.Sin(p.mDiff);
		}
	}
	/// <summary>
	/// AAnimationLoop shaped by an easing function: 0→1→0 forever, each leg speed ms, the way back
	/// playing the easing in reverse.
	/// </summary>
	public class AAnimationLoopTween
	{
		private readonly AAnimationLoop m_loop;
		private readonly tweeningFunction m_function;

		public AAnimationLoopTween (float speed, tweeningFunction function)
		{
			m_loop = new AAnimationLoop(speed);
			m_function = function;
		}

		public void update(TimeSpan gameTime) {
			m_loop.update(gameTime);
		}
		public static implicit operator float(AAnimationLoopTween p) {
			return p.m_function(p.m_loop, 0f, 1f, 1f);
		}
	}
	

}
