/*
 * C# implementation of a Singleton
 *
 * @see http://www.dofactory.com/Patterns/PatternSingleton.aspx
 */
public class ASingleton<T> where T : class, new()
{

    /// <summary>
    /// Each closed type such as ASingleton&lt;Foo&gt; has its own static slot, which stays null
    /// until instance is first read.
    /// </summary>
    private static T _instance = null;

    protected ASingleton()
    {

    }

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                // T is built through the new() constraint, and every later read returns this same
                // object.
                _instance = new T();
            }
            return _instance;
        }
    }
}
