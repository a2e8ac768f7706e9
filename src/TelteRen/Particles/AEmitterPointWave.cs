/*
 * Spawns a shock-wave ring that grows from nothing to 15 × ASpriteBatch.scale over its life. It
 * stays at 0.9 opacity for the first half and fades out in the second. onUpdate stores the time
 * step used by onUpdateParticle, and only the additive pass draws the ring, about its
 * positionCenter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using System;

namespace TelteRen.Particles
{
	public class AEmitterPointWave : AParticleEmitter
	{
		private float mTotalMSecond;

		public override ETypeParticle type()
		{
			return ETypeParticle.pointWave;
		}

		public AEmitterPointWave(AParticleEngine manager) : base(manager)
		{
		}

		public AParticle creationShockWave(Vector2 position, Color color, int lifeTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			// A random rotation makes repeated rings look different.
			aParticle.angle = MathHelper.TwoPi * (float)instance.random.NextDouble();
			aParticle.spriteID = sprite.particle_shockwave;
			// This start scale is only seen before the first update, which replaces it with
			// transition × scaleTotal.
			aParticle.scale = 1f * ASpriteBatch.scale;
			aParticle.scaleTotal = 15f * ASpriteBatch.scale;
			aParticle.positionCenter = new Vector2(32f, 32f);
			aParticle.alphaTotal = 0.9f;
			aParticle.alphaDiv = 0.5f;
			return aParticle;
		}

		public override void onUpdate(TimeSpan gameTime)
		{
			this.mTotalMSecond = (float)gameTime.TotalMilliseconds;
		}

		public override void onUpdateParticle(TimeSpan gameTime, AParticle particle)
		{
			particle.transition += particle.speed * this.mTotalMSecond;
			if (particle.transition > 1f)
			{
				particle.transition = 1f;
				base.removeParticle(particle);
			}
			if (particle.scaleTotal > 0f)
			{
				particle.scale = particle.transition * particle.scaleTotal;
			}
			if (particle.alphaTotal > 0f)
			{
				float alphaTotal = particle.alphaTotal;
				float alphaDiv = particle.alphaDiv;
				// With alphaDiv 0.5 the factor is 0.9 / 0.5 = 1.8. So alpha is 0.9 up to
				// transition 0.5, 0.45 at 0.75 and 0 at 1.
				particle.alpha = (1f - MathHelper.Clamp(particle.transition, alphaDiv, 1f)) * (alphaTotal / (1f - alphaDiv));
			}
		}

		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, particle.color * particle.alpha, particle.angle, particle.positionCenter, particle.scale * screenScale, SpriteEffects.None, 0f);
			}
			else
			{
				// When getParticleScreen returns false, the ring is removed rather than drawn.
				base.removeParticle(particle);
			}
		}

		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}

		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
	}
}
