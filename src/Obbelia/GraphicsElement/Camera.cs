using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.GraphicsElement
{
}
