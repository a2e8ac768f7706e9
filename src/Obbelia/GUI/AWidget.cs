namespace Obbelia.GUI
{
	/// <summary>
	/// Base of the screens' controls.
	/// </summary>
	public class AWidget
	{
	}
}
