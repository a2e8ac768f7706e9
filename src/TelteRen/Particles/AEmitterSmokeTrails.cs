/*
 * Creates smoke streaks that fly out from a point, grow and then fade, and draws them in the
 * additive pass. creationSmokeTrails randomizes the direction, start offset and sprite. onUpdate
 * caches the step's milliseconds for onUpdateParticle, which advances transition, recomputes scale
 * and alpha from it, and moves the particle.
 */
using TelteRen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using System;

namespace TelteRen.Particles
{
	public class AEmitterSmokeTrails : AParticleEmitter
	{
		#region ParticleEmitter
		public override ETypeParticle type()
		{
			return ETypeParticle.smokeTrails;
		}
		public AEmitterSmokeTrails(AParticleEngine manager)
			: base(manager)
		{
		}

		/// <summary>
		/// Creation smoke trail particle
		/// </summary>
		public AParticle creationSmokeTrails(Vector2 position, Color color, int lifeTime, int moveTime)
		{
			AHelper helper = ASingleton<AHelper>.instance;
			AParticle particle = newParticle();
			particle.position = position;
			particle.color = color;
			particle.transition = 0;
			particle.speed = 1 / (float)lifeTime;
			particle.alpha = 0;
			particle.alphaTotal = 0.6f;
			particle.alphaDiv = 0.7f;
			particle.scale = 0;
			particle.scaleTotal = 2 * ASpriteBatch.scale;
			particle.scaleDiv = 0.5f;

			// (sin, cos) of a random angle is already unit length, so Normalize leaves it
			// essentially unchanged.
			float angle = (float)(2 * Math.PI * helper.random.NextDouble());
			Vector2 direction = new Vector2((float)(Math.Sin(angle)), (float)(Math.Cos(angle)));
			direction.Normalize();
			// moveSpeed is per millisecond: the particle covers 100 units over moveTime
			// milliseconds.
			particle.moveSpeed = direction * 100 / moveTime;
			// Adding π turns the sprite to face opposite its direction of travel.
			particle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			particle.position += direction * helper.random.Next(0, 50);

			// Next(0, 4) returns 0 to 3. Both 2 and 3 pick sprite C, so C appears about half the
			// time.
			int iSprite = helper.random.Next(0, 4);
			switch (iSprite)
			{
				case 0: particle.spriteID = sprite.particle_smokeTrailsA; break;
				case 1: particle.spriteID = sprite.particle_smokeTrailsB; break;
				default: particle.spriteID = sprite.particle_smokeTrailsC; break;
			}
			return particle;
		}


		float mTotalMSecond;
		/*
		 * @method onUpdate
		 */
		public override void onUpdate(TimeSpan gameTime)
		{
			mTotalMSecond = (float)gameTime.TotalMilliseconds;
		}
		/*
		 * @method onUpdateParticle
		 */
		public override void onUpdateParticle(TimeSpan gameTime, AParticle particle)
		{
			particle.transition += particle.speed * mTotalMSecond;
			if (particle.transition > 1)
			{
				particle.transition = 1;
				removeParticle(particle);
			}

			float a = particle.scaleTotal;
			float b = particle.scaleDiv;
			// Scale grows linearly until transition reaches scaleDiv, then holds at scaleTotal.
			// With scaleDiv 0.5, a transition of 0.25 gives half of scaleTotal.
			particle.scale = MathHelper.Clamp(particle.transition, 0, b) * (a / b);

			float c = particle.alphaTotal;
			float d = particle.alphaDiv;
			// Alpha holds at alphaTotal until transition reaches alphaDiv, then falls linearly to
			// 0. With 0.6 and 0.7, a transition of 0.85 gives 0.15 × 2 = 0.3.
			particle.alpha = (1 - MathHelper.Clamp(particle.transition, d, 1)) * (c / (1 - d));

			particle.position += particle.moveSpeed * mTotalMSecond;
		}
		/*
		 * @method onDrawParticleAdditive
		 */
		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1;
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				// The origin, half of 128 by 32, centres a sprite of that size on the position.
				// Off-screen particles are removed instead of drawn.
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID),
					screenPosition,
					null,
					particle.color * particle.alpha,
					particle.angle,
					new Vector2(128, 32) * 0.5f,
					particle.scale * screenScale,
					SpriteEffects.None,
					0);
			}
			else
			{
				removeParticle(particle);
			}
		}
		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
		#endregion
	}
}
