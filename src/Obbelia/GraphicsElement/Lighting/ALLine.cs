/*
 * Holds one line segment and its thickness, and draws it as a blurred line moved by a region
 * offset at render time; until init runs, both endpoints and the thickness are zero.
 */
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework;

namespace Obbelia.GraphicsElement.Lighting
{
	public class ALLine : Obbelia.Collections.AElementConstLength
	{
		private Vector2 m_a;
		private Vector2 m_b;
		private float m_thickness;
		
		public void init(Vector2 a, Vector2 b, float thickness)
		{
			m_a = a;
	        m_b = b;
	        m_thickness =thickness;
		}
		
		public void render(ASpriteBatch spriteBatch, Color color, Vector2 ptRegion)
		{
	          spriteBatch.primitives.drawLineBlurred(m_a+ptRegion, m_b+ptRegion, m_thickness, color);
		}
	}
}
