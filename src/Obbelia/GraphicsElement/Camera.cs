using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.GraphicsElement
{
	/// <summary>
	/// What the particle emitters need from a camera.
	/// </summary>
	public interface ICamera
	{
		/// <summary>
		/// Turns pos into a screen position and sets scale for it. False when the point falls
		/// outside the screen, so the particle is not drawn.
		/// </summary>
		bool getParticleScreen(ref Vector2 pos, ref float scale);
	}
}
