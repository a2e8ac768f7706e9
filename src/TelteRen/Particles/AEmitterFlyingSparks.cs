/*
 * Spawns sparks that fly straight out from a point in a random direction, at full opacity for the
 * first 30% of their life and then fading out. The two creators differ only in sprite and lParam,
 * and lParam picks the draw pass: 0 is drawn only by onDrawParticleAdditive, 1 only by
 * onDrawParticle. onUpdate stores the time step that onUpdateParticle applies to each spark.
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
	public class AEmitterFlyingSparks : AParticleEmitter
	{
		/// <summary>
		/// Milliseconds of the last span given to onUpdate, which onUpdateParticle reads for every
		/// spark.
		/// </summary>
		private float mTotalMSecond;

		public override ETypeParticle type()
		{
			return ETypeParticle.flyingSparks;
		}

		public AEmitterFlyingSparks(AParticleEngine manager) : base(manager)
		{
		}

		public AParticle creationFlyingSparks(Vector2 position, Color color, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.spriteID = sprite.particle_sparks;
			aParticle.scale = 2f * ASpriteBatch.scale;
			// alpha starts at 0, so the spark is invisible until the first update sets it.
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 1f;
			aParticle.alphaDiv = 0.3f;
			float angle = MathHelper.TwoPi * (float)instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			// The unit direction times 100 over moveTime means the spark travels 100 units every
			// moveTime milliseconds.
			aParticle.moveSpeed = direction * 100f / moveTime;
			// Adding π turns the sprite against its travel: direction (1, 0) gives atan2 0, so the
			// angle is π.
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			// lParam 0 sends this spark to the additive pass only.
			aParticle.lParam = 0;
			return aParticle;
		}

		public AParticle creationFlyingSparksNormal(Vector2 position, Color color, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.spriteID = sprite.particle_sparks_normal;
			aParticle.scale = 2f * ASpriteBatch.scale;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 1f;
			aParticle.alphaDiv = 0.3f;
			float angle = MathHelper.TwoPi * (float)instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			aParticle.moveSpeed = direction * 100f / moveTime;
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			// lParam 1 sends this spark to the normal pass only.
			aParticle.lParam = 1;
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
			float alphaTotal = particle.alphaTotal;
			float alphaDiv = particle.alphaDiv;
			// Alpha is full until transition 0.3, then fades linearly: at 0.65 it is 0.35 × (1 /
			// 0.7) = 0.5, and at 1 it is 0.
			particle.alpha = (1f - MathHelper.Clamp(particle.transition, alphaDiv, 1f)) * (alphaTotal / (1f - alphaDiv));
			particle.position += particle.moveSpeed * this.mTotalMSecond;
		}

		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			if (particle.lParam != 0)
			{
				return;
			}
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				// The pivot (32, 8) is half of (64, 16) and is used for both rotation and scale.
				Vector2 origin = new Vector2(64f, 16f) / 2f;
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, particle.color * particle.alpha, particle.angle, origin, particle.scale * screenScale, SpriteEffects.None, 0f);
				// A white copy at 0.4 of the size is drawn over the tinted one.
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, Color.White * particle.alpha, particle.angle, origin, particle.scale * 0.4f * screenScale, SpriteEffects.None, 0f);
			}
			else
			{
				base.removeParticle(particle);
			}
		}

		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			if (particle.lParam == 0)
			{
				return;
			}
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				Vector2 origin = new Vector2(64f, 16f) / 2f;
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, particle.color * particle.alpha, particle.angle, origin, particle.scale * screenScale, SpriteEffects.None, 0f);
			}
			else
			{
				base.removeParticle(particle);
			}
		}

		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
	}
}
