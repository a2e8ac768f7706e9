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
	

}
