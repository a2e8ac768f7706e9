using Obbelia.GUI;
namespace TelteRen.UI
{
	/// <summary>
	/// Класс описывает Табулированную форму.
	/// </summary>
	public class APageTab : AFrame
	{
		public APageTab() : base() { }
		public virtual string onCaption()
		{
			return string.Empty;
		}
		public virtual void onActive()
		{
		}
	}
}
