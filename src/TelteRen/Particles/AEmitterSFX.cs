/*
 * Spawns and animates one-shot sprite animations that play a frame array over a fixed lifetime.
 * Each factory method takes a pooled particle from the engine, sets its position, color and scale,
 * starts transition at 0 with speed 1/lifeTime, and picks a frame array. onUpdate caches the
 * step's milliseconds. onUpdateParticle advances transition by speed times that value and removes
 * the particle once it passes 1, and the draw hooks map transition to a frame index. Because every
 * factory leaves spriteID at 0, these particles draw in the normal pass; the additive pass handles
 * only spriteID 1.
 */
using Microsoft.Xna.Framework;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using System;

namespace TelteRen.Particles
{
	public class AEmitterSFX : AParticleEmitter
	{
		#region ParticleEmitter
		public override ETypeParticle type()
		{
			return ETypeParticle.SFX;
		}
		public AEmitterSFX(AParticleEngine manager)
			: base(manager)
		{
		}

		/// <summary>
		/// All factories below follow this pattern: only the frame array differs, and explo_fx_blue
		/// also fixes the color. scale is multiplied by ASpriteBatch.scale, so the given scale is
		/// relative to the current sprite scaling.
		/// </summary>
		public AParticle fx_blobs_1(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			// lifeTime is in milliseconds, matching mTotalMSecond. A lifeTime of 500 gives speed
			// 0.002, so with 16 ms steps transition rises 0.032 per update and passes 1 on the
			// 32nd update.
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_1;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_blobs_15(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_15;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_blobs_18(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_18;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_blobs_2(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_2;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_blobs_4(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_4;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_blobs_5(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_5;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_blobs_8(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_blobs_8;
			result.spriteID = 0;
			return result;
		}

		/// <summary>
		/// The fx_shapes_* factories repeat the same pattern with shape frame arrays.
		/// </summary>
		public AParticle fx_shapes_3(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_shapes_3;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_shapes_7(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_shapes_7;
			result.spriteID = 0;
			return result;
		}
		public AParticle fx_shapes_14(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_shapes_14;
			result.spriteID = 0;
			return result;
		}

		public AParticle fx_shapes_15(Vector2 position, Color color, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = color;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.fx_shapes_15;
			result.spriteID = 0;
			return result;
		}

		/// <summary>
		/// Unlike the others, this one takes no color and always uses a white tint.
		/// </summary>
		public AParticle explo_fx_blue(Vector2 position, float scale, int lifeTime)
		{
			AParticle result = newParticle();
			result.position = position;
			result.color = Color.White;
			result.scale = scale * ASpriteBatch.scale;
			result.transition = 0;
			result.speed = 1 / (float)lifeTime;
			result.frames = sprite.explo_fx_blue;
			result.spriteID = 0;
			return result;
		}

		/// <summary>
		/// Holds the milliseconds of the latest update step, shared by every particle this emitter
		/// updates in that step.
		/// </summary>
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
			// Transition runs from 0 to 1 over the particle's lifetime and drives the frame choice
			// in the draw hooks.
			particle.transition += particle.speed * mTotalMSecond;
			if (particle.transition > 1)
			{
				// After removeParticle sets managerID to -1, the engine's draw passes skip the
				// particle, so it is not drawn with this end value.
				particle.transition = 1;
				removeParticle(particle);
			}
		}
		/*
		 * @method onDrawParticle
		 */
		public override void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			Vector2 screenPosition = particle.position;
			float screenScale = 1;
			// The camera converts the world position and scale to screen values in place. A false
			// result removes the particle.
			if (camera.getParticleScreen(ref screenPosition, ref screenScale))
			{
				if (particle.spriteID == 0)
				{
					// Maps progress to a frame: with 8 frames and transition 0.5, the index is
					// (int)(8 × 0.5) = 4.
					uint spriteID = particle.frames[(int)(particle.frames.Length * particle.transition)];
					spriteBatch.drawSprite(spriteID,
						screenPosition,
						particle.color, 0,
						particle.scale * screenScale,
						particle.layerDepth
						);
				}
			}
			else
			{
				removeParticle(particle);
			}
		}
		/*
		 * @method onDrawParticleAdditive
		 */
		public override void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
			// Only particles with spriteID 1 draw additively. The factories here set 0, so such a
			// particle needs setSpriteID(1) to draw in this pass.
			if (particle.spriteID == 1)
			{
				Vector2 screenPosition = particle.position;
				float screenScale = 1;
				if (camera.getParticleScreen(ref screenPosition, ref screenScale))
				{
					uint spriteID = particle.frames[(int)(particle.frames.Length * particle.transition)];
					spriteBatch.drawSprite(spriteID,
						screenPosition,
						particle.color, 0,
						particle.scale * screenScale,
						particle.layerDepth
						);
				}
			}
		}

		/// <summary>
		/// SFX particles have no after-pass drawing.
		/// </summary>
		public override void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle)
		{
		}
		#endregion
	}
}
