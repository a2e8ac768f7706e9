/*
 * Holds display resolution settings as public fields with no logic of its own; every point starts
 * at zero and the touch scale starts at one on both axes.
 */
using Microsoft.Xna.Framework;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// Информация про разрешения экрана
	/// </summary>
	public class ADisplayInfo
	{
		public bool displayHD;
		
		public Point displayHardScreen=Point.Zero;
        
        public Point displayVirtual=Point.Zero;
        
        public Point viewPortMin=Point.Zero;
        
        public Point viewPortMax=Point.Zero;
        
        public Vector2 scaleTouch=new Vector2(1);
	}
}
