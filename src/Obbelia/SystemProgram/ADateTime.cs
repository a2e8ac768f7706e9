/*
 * Keeps a static clock that starts at the current local time and moves forward with elapsed game
 * time.
 */
using System;

namespace Obbelia.SystemProgram
{
	public class ADateTime
	{
		public static DateTimeOffset current;
	    private double mSeconds;
	    
	    public ADateTime()
	    {
	    	current = DateTimeOffset.Now;
	    }

	    public void add(TimeSpan time)
	    {
	    	mSeconds+=time.TotalSeconds;
	    	// Elapsed time is collected until it passes one second and then applied at once, e.g.
	    	// frames of 0.4 s build up to 1.2 s before the clock moves 1.2 s.
	    	if (mSeconds>1d)
	    	{
	    		current = current.AddSeconds(mSeconds);
	    		mSeconds=0d;
	    	}
	    }
	    
		public void init()
		{
		    current = DateTimeOffset.Now;	
		}
	}
}
