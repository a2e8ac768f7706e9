using System.Threading;

namespace Obbelia.Utils
{
	public class AMutex
	{
		private bool mLock = false;
		private Thread mThread;
		public AMutex ()
		{
			
		}
		/// <summary>
		/// Polls every 5 ms until the flag clears, then takes it and records the thread.
		/// </summary>
		public void mutexLock(){
			while (mLock) {
				Thread.Sleep(5);
			}
			mLock = true;
			mThread = Thread.CurrentThread;
		}
		public void mutexUnlock(){
			mLock = false;
			mThread = null;
		}
	}
}
