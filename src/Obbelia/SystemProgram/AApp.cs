/*
 * Holds one shared application object, created when instance is first read, whose public field
 * carries the screen manager.
 */
namespace Obbelia.SystemProgram
{
	public class AApp
	{
        public AScreenManager screenManager;        
		private static AApp mInstance;
	    public static AApp instance
	    {	    	
	        get 
	        {
	            if (mInstance == null)
	                mInstance = new AApp();
	            return mInstance; 
	        }
	    }
	}
}
