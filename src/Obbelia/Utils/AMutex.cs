using System.Threading;

namespace Obbelia.Utils
{
	public class AMutex
	{
		private int mLock = 0;
		private Thread mThread;
		public AMutex ()
		{
			
		}
		/// <summary>
		/// Polls every 5 ms until the flag clears, then takes it and records the thread; the check and
		/// the take are one atomic step, so two threads never both take it.
		/// </summary>
		public void mutexLock(){
			while (Interlocked.CompareExchange(ref mLock, 1, 0) != 0) {
				Thread.Sleep(5);
			}
			mThread = Thread.CurrentThread;
		}
		public void mutexUnlock(){
			mThread = null;
			Interlocked.Exchange(ref mLock, 0);
		}
	}
}
