/*
 * Maps particle positions for drawing without any transform. Both methods reset scale to 1, leave
 * pos unchanged and report whether the point lies inside the viewport, with the lower edges
 * included and the upper ones excluded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;

namespace TelteRen.Particles
{
    public class AParticleCamera : ICamera
    {
        public bool getParticleScreen(ref Vector2 pos, ref float scale)
        {
            scale = 1f;
            Point point = ASpriteBatch.viewPort;
            // For example, with an 800x480 viewport, (799,10) is visible and (800,10) is not.
            return pos.X >= 0 && pos.Y >= 0 && pos.X < point.X && pos.Y < point.Y;
        }
        public bool getPositionToScreen(ref Vector2 pos, ref float scale)
        {
            scale = 1f;
            Point point = ASpriteBatch.viewPort;
            return pos.X >= 0 && pos.Y >= 0 && pos.X < point.X && pos.Y < point.Y;
        }
    }
}
