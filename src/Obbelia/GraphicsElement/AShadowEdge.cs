/*
 * Declares an empty public class with no fields or methods.
 */
namespace Obbelia.GraphicsElement
{
	public class AShadowEdge
	{
		
	}
}
