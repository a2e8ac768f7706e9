/*
 * Holds the mutable state shared by all particle types. Each emitter reads only the fields it
 * uses, and the setters return the particle so calls can be chained after a factory call.
 */
using Microsoft.Xna.Framework;
using Obbelia.Collections;

namespace TelteRen.Particles
{
	public class AParticle : AElementConstLength
	{
		/// <summary>
		/// -1 marks a particle that no engine owns. An engine writes its own id when handing the
		/// particle out and resets it to -1 on removal.
		/// </summary>
		public int managerID = -1;

		public ETypeParticle typeParticle;
		public Vector2 position;
		public Color color;
		public float transition; //таймер
		public float speed;
		public float scale;
		public uint[] frames;
		public float layerDepth;
		public Vector2 moveSpeed;
		public float angle;
		public float angleSpeed;

		public float scaleTotal, scaleDiv;

		public uint spriteID;
		public Vector2 positionCenter;

		public float alpha, alphaTotal, alphaDiv;
		public int lParam;
		public Vector2 gravitySpeed;
		public Vector2 acceleration;

		/// <summary>
		/// Puts the listed fields back to defaults, including managerID -1 and a white color.
		/// </summary>
		public void init()
		{
			managerID = -1;
			this.typeParticle = ETypeParticle.none;
			this.position = Vector2.Zero;
			this.color = Color.White;
			this.transition = 0;
			this.speed = 0;
			this.scale = 0;
			this.frames = null;
			this.layerDepth = 0;
			this.moveSpeed = Vector2.Zero;
			this.angle = 0;
			this.angleSpeed = 0;
			this.scaleTotal = 0;
			this.spriteID = 0;

			this.positionCenter = Vector2.Zero;
			this.alpha = 0;
			this.alphaTotal = 0;
			this.alphaDiv = 0;
			this.lParam = 0;
			this.gravitySpeed = Vector2.Zero;
			this.acceleration = Vector2.Zero;
		}

		#region create
		public AParticle setLayerDepth(float value)
		{
			layerDepth = value;
			return this;
		}
		public AParticle setSpriteID(uint value)
		{
			spriteID = value;
			return (this);
		}		
		#endregion
	}
}
