/*
 * Spawns smoke puffs that start in a ring around a point, drift further outward, spin, grow to
 * full size over the first 30% of their life and then fade out. onUpdate stores the frame's time
 * step, which onUpdateParticle applies to each live puff, so onUpdate has to run first in a frame.
 * Only the additive pass draws anything.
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
	public class AEmitterFlameSmoke : AParticleEmitter
	{
		private float mTotalMSecond;

		public override ETypeParticle type()
		{
			return ETypeParticle.flameSmoke;
		}

		public AEmitterFlameSmoke(AParticleEngine manager) : base(manager)
		{
		}

		public AParticle creationFlame(Vector2 position, Color color, int lifeTime, int angleTime, int moveTime)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.transition = 0f;
			// transition climbs from 0 to 1 by speed × milliseconds on each update, so lifeTime is
			// in milliseconds: a lifeTime of 500 ends the puff after 500 ms of steps.
			aParticle.speed = 1f / lifeTime;
			aParticle.scale = 0f;
			aParticle.scaleTotal = 5f * ASpriteBatch.scale;
			aParticle.scaleDiv = 0.3f;
			aParticle.alpha = 0f;
			aParticle.alphaTotal = 1f;
			aParticle.angle = 0f;
			// Next(0, 2) picks the spin direction, and one full turn takes angleTime milliseconds.
			aParticle.angleSpeed = MathHelper.TwoPi / angleTime * ((instance.random.Next(0, 2) != 0) ? -1 : 1);
			float minDistance = ASpriteBatch.size * 0.7f;
			// distance lies in [0.7, 1.4) × ASpriteBatch.size, so puffs start away from the spawn
			// point rather than on it.
			float distance = minDistance + (float)(minDistance * instance.random.NextDouble());
			float angle = MathHelper.TwoPi * (float)instance.random.NextDouble();
			Vector2 offset = new Vector2((float)(Math.Sin(angle) * distance), (float)(Math.Cos(angle) * distance));
			aParticle.position += offset;
			aParticle.moveSpeed = offset / moveTime;
			// Next(0, 5) gives 0 to 4; 3 and 4 both reach default, so sprite D comes up two times
			// in five and A, B and C once each.
			switch (instance.random.Next(0, 5))
			{
			case 0:
				aParticle.spriteID = sprite.particle_flameSmokeA;
				break;
			case 1:
				aParticle.spriteID = sprite.particle_flameSmokeB;
				break;
			case 2:
				aParticle.spriteID = sprite.particle_flameSmokeC;
				break;
			default:
				aParticle.spriteID = sprite.particle_flameSmokeD;
				break;
			}
			return aParticle;
		}

		public AParticle creationFlameScale(Vector2 position, Color color, int lifeTime, int angleTime, int moveTime, float scale)
		{
			AParticle aParticle = this.creationFlame(position, color, lifeTime, angleTime, moveTime);
			aParticle.scaleTotal = scale * ASpriteBatch.scale;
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
			float scaleTotal = particle.scaleTotal;
			float scaleDiv = particle.scaleDiv;
			particle.scale = MathHelper.Clamp(particle.transition, 0f, scaleDiv) * (scaleTotal / scaleDiv);
			float alphaTotal = particle.alphaTotal;
			// With scaleDiv 0.3, scale reaches scaleTotal at transition 0.3 and holds there. Alpha
			// stays full until 0.3 and then falls linearly to 0; at 0.65 it is 0.35 / 0.7 = 0.5.
			particle.alpha = (1f - MathHelper.Clamp(particle.transition, scaleDiv, 1f)) * (alphaTotal / (1f - scaleDiv));
			particle.angle += particle.angleSpeed * this.mTotalMSecond;
			particle.position += particle.moveSpeed * this.mTotalMSecond;
		}

		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			// When getParticleScreen returns false, the puff is removed instead of drawn.
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, particle.color * particle.alpha, particle.angle, new Vector2(32f, 32f), particle.scale * screenScale, SpriteEffects.None, 0f);
			}
			else
			{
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
