/*
 * Shows a number as a floating label that grows in, holds and then fades out, drawn centred on its
 * position in the normal pass only. creationLabel stores the number converted by AFonts.intToDigit
 * in frames, and the draw step measures and renders those frames at the current scale. onUpdate
 * supplies the time step for onUpdateParticle.
 */
using Microsoft.Xna.Framework;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using System;

namespace TelteRen.Particles
{
	public class AEmitterLabel : AParticleEmitter
	{
		private float m_totalMSecond;

		public override ETypeParticle type()
		{
			return ETypeParticle.label;
		}

		public AEmitterLabel(AParticleEngine manager) : base(manager)
		{
		}

		public AParticle creationLabel(int number, Vector2 position, Color color, int lifeTime, Vector2 moveSpeed, float scale)
		{
			AParticle result = this.newParticle();
			result.position = position;
			result.color = color;
			result.transition = 0f;
			result.speed = 1f / lifeTime;
			result.moveSpeed = moveSpeed;
			result.scale = 0f;
			result.scaleTotal = scale * ASpriteBatch.scale;
			result.frames = AFonts.intToDigit(number);
			return result;
		}

		public override void onUpdate(TimeSpan gameTime)
		{
			this.m_totalMSecond = (float)gameTime.TotalMilliseconds;
		}

		public override void onUpdateParticle(TimeSpan gameTime, AParticle particle)
		{
			particle.transition += particle.speed * this.m_totalMSecond;
			// transition runs to 3 rather than 1, and each unit lasts lifeTime ms. So with
			// lifeTime 200 the label grows over 0–200 ms, holds until 400 and fades out by 600.
			if (particle.transition > 3f)
			{
				particle.transition = 3f;
				base.removeParticle(particle);
			}
			float transition = particle.transition;
			particle.scale = MathHelper.Clamp(transition, 0f, 1f) * particle.scaleTotal;
			particle.alpha = 1f - MathHelper.Clamp(transition - 2f, 0f, 1f);
			// A zero moveSpeed keeps the label in place.
			if (particle.moveSpeed != Vector2.Zero)
			{
				particle.position += particle.moveSpeed * this.m_totalMSecond;
			}
		}

		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				Vector2 size = AFonts.measureDigit(particle.frames, particle.scale * screenScale);
				// Subtracting half the measured size centres the digits on the position.
				AFonts.renderDigit(spriteBatch, particle.frames, screenPosition - size / 2f, particle.color * particle.alpha, particle.scale * screenScale);
			}
			else
			{
				base.removeParticle(particle);
			}
		}

		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}

		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
	}
}
