/*
 * Spawns short flashes that swell to full size at the midpoint of their life and shrink back to
 * nothing. The additive pass draws each one as a tinted sprite under two smaller white copies.
 * onUpdate stores the time step that onUpdateParticle then applies to each flash; there is no
 * alpha fade, only the size curve.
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
	public class AEmitterFlash : AParticleEmitter
	{
		private float mTotalMSecond;

		public override ETypeParticle type()
		{
			return ETypeParticle.flash;
		}

		public AEmitterFlash(AParticleEngine manager) : base(manager)
		{
		}

		public AParticle creationFlash(Vector2 position, Color color, int lifeTime, float sizeTotal)
		{
			AHelper instance = ASingleton<AHelper>.instance;
			AParticle aParticle = this.newParticle();
			aParticle.position = position;
			aParticle.color = color;
			aParticle.transition = 0f;
			// transition runs from 0 to 1 over lifeTime milliseconds, and a random angle makes
			// repeated flashes look different.
			aParticle.speed = 1f / lifeTime;
			aParticle.angle = MathHelper.TwoPi * (float)instance.random.NextDouble();
			aParticle.scaleTotal = sizeTotal * ASpriteBatch.scale;
			// Values 3 and 4 both reach default, so sprite D is picked two times in five.
			switch (instance.random.Next(0, 5))
			{
			case 0:
				aParticle.spriteID = sprite.particle_flashA;
				break;
			case 1:
				aParticle.spriteID = sprite.particle_flashB;
				break;
			case 2:
				aParticle.spriteID = sprite.particle_flashC;
				break;
			default:
				aParticle.spriteID = sprite.particle_flashD;
				break;
			}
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
			// This is a triangle curve: transition 0.25 gives 0.5, 0.5 peaks at 1, 0.75 mirrors
			// back to 0.5 and 1 ends at 0. The scale is therefore zero when the flash is removed.
			float curve = particle.transition * 2f;
			if (curve > 1f)
			{
				curve = 1f - (curve - 1f);
			}
			particle.scale = curve * scaleTotal;
		}

		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1f;
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, particle.color, particle.angle, new Vector2(32f, 32f), particle.scale * screenScale, SpriteEffects.None, 0f);
				// The white copies at half and 0.8 of the size are drawn over the tinted one, all
				// about the point (32, 32).
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, Color.White, particle.angle, new Vector2(32f, 32f), particle.scale * 0.5f * screenScale, SpriteEffects.None, 0f);
				spriteBatch.Draw(spriteBatch.getSprite(particle.spriteID), screenPosition, null, Color.White, particle.angle, new Vector2(32f, 32f), particle.scale * 0.8f * screenScale, SpriteEffects.None, 0f);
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
