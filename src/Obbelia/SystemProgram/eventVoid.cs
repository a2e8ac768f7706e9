/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace Obbelia.SystemProgram
{
	public delegate void eventVoid();
}
