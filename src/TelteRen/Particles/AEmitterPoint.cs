/*
 * Drives small sprites cut from one strip texture, sprite.particles: bursts flying out from a
 * spawn point, plus points and steam moving at a given velocity, that spin and fade near the end
 * of their life. Each creator fills in a particle from newParticle with its strip cell, colour,
 * motion and fade values. onUpdate stores the time step, and onUpdateParticle uses it to move,
 * spin, scale and fade each particle. spriteID decides which of the two draw passes renders it.
 * mTotalMSecond and the cell constants are protected, so derived classes can read them.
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
	public class AEmitterPoint : AParticleEmitter
	{
		protected float mTotalMSecond;

		/// <summary>
		/// These are cell indices in sprite.particles, 32 pixels apart: cell n is the source square
		/// starting at x = n × 32. Cells below particle_addiv (8) draw in the additive pass and the
		/// rest in the normal pass.
		/// </summary>
		protected const uint particle_heart_addiv = 0u;

		protected const uint particle_star_fav_empty_addiv = 2u;

		protected const uint particle_star_addiv = 3u;

		protected const uint particle_round_addiv = 5u;

		/// <summary>
		/// This is the threshold between the two draw passes. It equals particle_heart, so cell 8
		/// draws in the normal pass.
		/// </summary>
		protected const uint particle_addiv = 8u;

		protected const uint particle_heart = 8u;

		protected const uint particle_star = 11u;

		protected const uint particle_chocolate = 16u;

		public override ETypeParticle type()
		{
			return ETypeParticle.point;
		}

		public AEmitterPoint(AParticleEngine manager) : base(manager)
		{
		}

		public AParticle creationBoomStar(Vector2 position, Color color, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.angle = 0f;
			aParticle.angleSpeed = 0f;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.alpha = 0f;
			// With alphaTotal 0.8 and alphaDiv 0.7, onUpdateParticle keeps alpha at 0.8 until
			// transition 0.7 and then fades it: at 0.85 it is 0.15 × 0.8 / 0.3 = 0.4, and at 1 it
			// is 0.
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			aParticle.spriteID = particle_star_fav_empty_addiv;
			aParticle.scale = 2f * ASpriteBatch.scale;
			double angle = MathHelper.TwoPi * instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			// The particle flies 100 units every moveTime milliseconds along a random unit
			// direction.
			aParticle.moveSpeed = direction * 100f / moveTime;
			// This overwrites the 0 set above. Adding π turns the sprite against its direction of
			// travel; for example, direction (0, 1) gives π/2 + π = 3π/2.
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			return aParticle;
		}

		public AParticle creationStarAddiv(Vector2 position, Color color, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.angle = 0f;
			aParticle.angleSpeed = 0f;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			aParticle.spriteID = particle_star_addiv;
			aParticle.scale = 1f * ASpriteBatch.scale;
			double angle = MathHelper.TwoPi * instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			aParticle.moveSpeed = direction * 100f / moveTime;
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			return aParticle;
		}

		public AParticle creationStar(Vector2 position, Color color, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.angle = 0f;
			// Next(3) − 1 is −1, 0 or 1, so the sprite spins half a turn every moveTime
			// milliseconds in either direction, or not at all.
			aParticle.angleSpeed = (float)(MathHelper.TwoPi / 2.0 / moveTime) * (instance.random.Next(3) - 1);
			aParticle.color = color;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			aParticle.spriteID = particle_star;
			aParticle.scale = 1.2f * ASpriteBatch.scale;
			double angle = MathHelper.TwoPi * instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			aParticle.moveSpeed = direction * 100f / moveTime;
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			return aParticle;
		}

		public AParticle creationChocolate(Vector2 position, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.angle = 0f;
			aParticle.angleSpeed = (float)(MathHelper.TwoPi / 2.0 / moveTime) * (instance.random.Next(3) - 1);
			aParticle.color = Color.White;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			// Cell 16 is at or above 8, so the normal pass draws it.
			aParticle.spriteID = particle_chocolate;
			aParticle.scale = 1f * ASpriteBatch.scale;
			double angle = MathHelper.TwoPi * instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			aParticle.moveSpeed = direction * 100f / moveTime;
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			return aParticle;
		}

		public AParticle creationCandyAddiv(Vector2 position, int lifeTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.angle = 0f;
			aParticle.angleSpeed = (float)(MathHelper.TwoPi / 2.0 / moveTime) * (instance.random.Next(3) - 1);
			aParticle.color = Color.Red;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			// Cell 0 lies below 8, so this red sprite draws in the additive pass.
			aParticle.spriteID = particle_heart_addiv;
			aParticle.scale = 1.5f * ASpriteBatch.scale;
			double angle = MathHelper.TwoPi * instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			aParticle.moveSpeed = direction * 100f / moveTime;
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			return aParticle;
		}

		public AParticle creationCandy(Vector2 position, int lifeTime, int moveTime, Color color)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.angle = 0f;
			aParticle.angleSpeed = (float)(MathHelper.TwoPi / 2.0 / moveTime) * (instance.random.Next(3) - 1);
			aParticle.color = color;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			aParticle.spriteID = particle_heart;
			aParticle.scale = 1.3f * ASpriteBatch.scale;
			double angle = MathHelper.TwoPi * instance.random.NextDouble();
			Vector2 direction = new Vector2((float)Math.Sin(angle), (float)Math.Cos(angle));
			direction.Normalize();
			aParticle.moveSpeed = direction * 100f / moveTime;
			aParticle.angle = (float)(Math.Atan2(direction.Y, direction.X) + Math.PI);
			return aParticle;
		}

		/// <summary>
		/// Unlike the creators above, the caller supplies the velocity and size directly. There is
		/// no spin, and cell 5 draws additively.
		/// </summary>
		public AParticle creationPoint(Vector2 position, Color color, int lifeTime, Vector2 moveSpeed, float angle, float scale)
		{
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.angle = 0f;
			aParticle.angleSpeed = 0f;
			aParticle.color = color;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.moveSpeed = moveSpeed;
			aParticle.scale = scale * ASpriteBatch.scale;
			aParticle.spriteID = particle_round_addiv;
			return aParticle;
		}

		public AParticle creationSteam(Vector2 position, Color color, int lifeTime, Vector2 moveSpeed, float scale)
		{
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.angle = 0f;
			aParticle.angleSpeed = 0f;
			aParticle.color = color;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 0.8f;
			aParticle.alphaDiv = 0.7f;
			aParticle.transition = 0f;
			aParticle.speed = 1f / lifeTime;
			aParticle.moveSpeed = moveSpeed;
			// acceleration is −1/300 of the starting velocity per millisecond. The drift therefore
			// slows to zero after 300 ms of steps, then reverses if the particle lives longer.
			aParticle.acceleration = -moveSpeed / 300f;
			// gravitySpeed is added to each update's step but never stored in moveSpeed, so it
			// gives a steady drift toward negative y.
			aParticle.gravitySpeed = new Vector2(0f, -ASpriteBatch.size / 200f);
			aParticle.scale = 1.5f * ASpriteBatch.scale;
			// Because scaleTotal is positive, each update replaces the 1.5 start scale with
			// transition × scaleTotal, so the steam grows over its life.
			aParticle.scaleTotal = scale * ASpriteBatch.scale;
			aParticle.spriteID = particle_round_addiv;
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
			// When scaleTotal is not positive, the scale set at creation is kept unchanged.
			if (particle.scaleTotal > 0f)
			{
				particle.scale = particle.transition * particle.scaleTotal;
			}
			if (particle.alphaTotal > 0f)
			{
				float alphaTotal = particle.alphaTotal;
				float alphaDiv = particle.alphaDiv;
				particle.alpha = (1f - MathHelper.Clamp(particle.transition, alphaDiv, 1f)) * (alphaTotal / (1f - alphaDiv));
			}
			// The position step uses the velocity from before this update's acceleration, plus
			// gravity. The acceleration then changes moveSpeed, which affects only the next
			// update.
			Vector2 vector = particle.moveSpeed;
			if (!pointExt.isZero(particle.gravitySpeed))
			{
				vector += particle.gravitySpeed;
			}
			if (!pointExt.isZero(particle.acceleration))
			{
				particle.moveSpeed += particle.acceleration * this.mTotalMSecond;
			}
			particle.position += vector * this.mTotalMSecond;
			float angleSpeed = particle.angleSpeed;
			if (angleSpeed != 0f)
			{
				particle.angle += angleSpeed * this.mTotalMSecond;
				// When spinning backwards, crossing 0 resets the angle to 2π; when spinning
				// forwards, crossing 2π resets it to 0. The small overshoot past the bound is
				// dropped.
				if (angleSpeed < 0f && particle.angle < 0f)
				{
					particle.angle = MathHelper.TwoPi;
				}
				else if (angleSpeed > 0f && particle.angle > 2 * Math.PI)
				{
					particle.angle = 0f;
				}
			}
		}

		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			int cell = (int)particle.spriteID;
			// Only cells 8 and up draw here, and the additive pass takes the rest, so each
			// particle is drawn in exactly one pass.
			if (cell >= particle_addiv)
			{
				if (camera.getParticleScreen(ref screenPosition, ref screenScale))
				{
					// For example, cell 11 (particle_star) reads the 32 × 32 square at x = 352 and
					// is drawn about its middle (16, 16).
					Rectangle sourceRect = new Rectangle(cell * 32, 0, 32, 32);
					spriteBatch.Draw(spriteBatch.getSprite(sprite.particles), screenPosition, sourceRect, particle.color * particle.alpha, particle.angle, new Vector2(16f, 16f), particle.scale * screenScale, SpriteEffects.None, 0f);
				}
				else
				{
					base.removeParticle(particle);
				}
			}
		}

		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			int cell = (int)particle.spriteID;
			// Cells 0 to 7 draw here, the mirror of the test in onDrawParticle.
			if (cell < particle_addiv)
			{
				if (camera.getParticleScreen(ref screenPosition, ref screenScale))
				{
					Rectangle sourceRect = new Rectangle(cell * 32, 0, 32, 32);
					spriteBatch.Draw(spriteBatch.getSprite(sprite.particles), screenPosition, sourceRect, particle.color * particle.alpha, particle.angle, new Vector2(16f, 16f), particle.scale * screenScale, SpriteEffects.None, 0f);
				}
				else
				{
					base.removeParticle(particle);
				}
			}
		}

		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
	}
}
