/*
 * Declares a callback type that receives an ABuyer and returns nothing.
 */
namespace TelteRen.Applications.Store
{
    public delegate void eventStore(ABuyer buyer);
}
