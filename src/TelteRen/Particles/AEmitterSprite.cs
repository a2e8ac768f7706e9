/*
 * Updates and draws generic sprite particles whose fields are set by their creators. onUpdate
 * caches the step's milliseconds. onUpdateParticle advances transition, optionally animates scale
 * and alpha, moves the particle and spins it. Drawing happens only in the after pass, with
 * positionCenter as the rotation origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using System;

namespace TelteRen.Particles
{
	public class AEmitterSprite : AParticleEmitter
	{
		#region ParticleEmitter
		public override ETypeParticle type()
		{
			return ETypeParticle.sprite;
		}
		public AEmitterSprite(AParticleEngine manager)
			: base(manager)
		{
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

			// A zero scaleTotal leaves whatever scale the creator set. Otherwise scale grows from
			// 0 to scaleTotal over the lifetime.
			if (particle.scaleTotal > 0)
			{
				particle.scale = particle.transition * particle.scaleTotal;
			}
			if (particle.alphaTotal > 0)
			{
				float a = particle.alphaTotal;
				float b = particle.alphaDiv;
				// Uses the same hold-then-fade curve as smoke trails: full alphaTotal until
				// alphaDiv, then down to 0 at transition 1.
				particle.alpha = (1 - MathHelper.Clamp(particle.transition, b, 1)) * (a / (1 - b));
			}
			particle.position += particle.moveSpeed * mTotalMSecond;

			float speed = particle.angleSpeed;
			if (speed != 0)
			{
				particle.angle += speed * mTotalMSecond;
				// The angle is snapped rather than wrapped by modulo, so any overshoot past 0 or
				// 2π is dropped.
				if (speed < 0 && particle.angle < 0)
				{
					particle.angle = (float)(2.0 * Math.PI);
				}
				else if (speed > 0 && particle.angle > 2 * Math.PI)
				{
					particle.angle = 0;
				}
			}
		}
		/*
		 * @method onDrawParticle
		 */
		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
		/*
		 * @method onDrawParticleAdditive
		 */
		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}

		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1;
			// Off-screen particles are removed instead of drawn.
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID),
					screenPosition,
					null,
					particle.color * particle.alpha,
					particle.angle,
					particle.positionCenter,
					particle.scale * screenScale,
					SpriteEffects.None,
					0);
			}
			else
			{
				removeParticle(particle);
			}
		}
		#endregion
	}
}
