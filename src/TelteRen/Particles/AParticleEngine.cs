/*
 * Owns one set of emitters and the effects built on them, all sharing a particle pool held by a
 * factory. The constructor registers with the factory to get a manager id, and every particle this
 * engine hands out carries that id. Several engines can share the pool, and each updates and draws
 * only its own particles. update runs each emitter's per-step hook, then dispatches owned
 * particles by type; draw renders them in normal, additive and after passes. While either loop
 * runs, removals only mark particles, and the pool is purged afterwards.
 */
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using System;

namespace TelteRen.Particles
{
	public class AParticleEngine
	{
		/* Particle Effects*/
		public readonly AEffect_character effectCharacter;
        public readonly AEffect_base effectBase;
        public readonly AEffect_explosion effectExplosion;
        public readonly AEffect_building effectBuilding;
		/* Particle Emitter */
		protected readonly AEmitterPoint emitterPoint;
		protected readonly AEmitterLabel emitterLabel;
		protected readonly AEmitterSFX emitterSFX;
		protected readonly AEmitterSprite emitterSprite;
		protected readonly AEmitterFlameSmoke emitterFlameSmoke;
		protected readonly AEmitterFlash emitterFlash;
		protected readonly AEmitterFlyingSparks emitterFlyingSparks;
		protected readonly AEmitterPointWave emitterPointWave;
		protected readonly AEmitterSmokeTrails emitterSmokeTrails;		

		/// <summary>
		/// Emitters are created before effects because each effect receives emitters in its
		/// constructor.
		/// </summary>
		public AParticleEngine(AParticleFactory factory)
		{
			mFactory = factory;
			mManagerID = factory.registrationManager(this);

			/* Particle Emitter */
			emitterLabel = new AEmitterLabel(this);
			emitterSFX = new AEmitterSFX(this);
			emitterPoint = new AEmitterPoint(this);
			emitterSprite = new AEmitterSprite(this);

			emitterFlameSmoke = new AEmitterFlameSmoke(this);
			emitterFlash = new AEmitterFlash(this);
			emitterFlyingSparks = new AEmitterFlyingSparks(this);
			emitterPointWave = new AEmitterPointWave(this);
			emitterSmokeTrails = new AEmitterSmokeTrails(this);			

			/* Particle Effects from Emitters */
			effectBase = new AEffect_base(emitterSFX, emitterLabel, emitterPoint);
            effectBuilding= new AEffect_building(emitterSFX, emitterLabel, emitterPoint);
            effectCharacter = new AEffect_character(emitterSFX, emitterLabel, emitterPoint);
            effectExplosion = new AEffect_explosion(emitterFlameSmoke, emitterFlash, 
				emitterFlyingSparks, emitterSmokeTrails, emitterPointWave, emitterSprite);
		}

		#region CreationEngine
		/// <summary>
		/// True while update or draw iterates the pool. removeParticle then only marks the
		/// particle, so the collection is not modified mid-loop.
		/// </summary>
		private bool mBlocking;
		public AParticle newParticle()
		{
			AParticle particle = mFactory.newParticle();
			particle.managerID = mManagerID;
			return (particle);
		}
		//удаление частицы
		public void removeParticle(AParticle obj)
		{
			// Marking comes first so the particle drops out of this engine's loops even when the
			// actual release is deferred.
			obj.managerID = -1;
			if (!mBlocking)
			{
				mFactory.removeParticle(obj);
			}
		}
		public void clearParticle()
		{
			bool blocking = true;
			// Each pass releases the first particle that is either owned here or already marked -1
			// by any engine, then restarts the scan on the changed collection. The loop ends after
			// a pass that finds neither.
			while (blocking)
			{
				blocking = false;
				foreach (AParticle particle in mFactory.particles)
				{
					int id = particle.managerID;
					if (id == mManagerID)
					{
						blocking = true;
						removeParticle(particle);
						mFactory.particles.resetEnumerator();
						break;
					}
					else if (id == -1)
					{
						blocking = true;
						mFactory.removeParticle(particle);
						mFactory.particles.resetEnumerator();
						break;
					}
				}
			}
		}
		#endregion
		public void draw(ASpriteBatch spriteBatch)
		{
			// Uses the engine's own AParticleCamera.
			draw(spriteBatch, mCamera);
		}
		public void draw(ASpriteBatch spriteBatch, ICamera camera)
		{
			mBlocking = true;

			spriteBatch.begin();
			// Normal pass: point, SFX, label, sprite and flyingSparks hooks run here, and other
			// types draw nothing in this pass.
			foreach (AParticle particle in mFactory.particles)
			{
				if (particle.managerID == mManagerID)
				{
					switch (particle.typeParticle)
					{
						case ETypeParticle.none:
							break;
						case ETypeParticle.point:
							emitterPoint.onDrawParticle(spriteBatch, camera, particle);
							break;
						case ETypeParticle.SFX:
							emitterSFX.onDrawParticle(spriteBatch, camera, particle);
							break;
						case ETypeParticle.label:
							emitterLabel.onDrawParticle(spriteBatch, camera, particle);
							break;
						case ETypeParticle.sprite:
							emitterSprite.onDrawParticle(spriteBatch, camera, particle);
							break;
						case ETypeParticle.flameSmoke:
							break;
						case ETypeParticle.flash:
							break;
						case ETypeParticle.flyingSparks:
							emitterFlyingSparks.onDrawParticle(spriteBatch, camera, particle);
							break;
						case ETypeParticle.pointWave:
							break;
						default:
							break;
					}
				}
			}
			spriteBatch.end();

			spriteBatch.beginAdditive();
			// Additive pass, the only one that reaches every emitter type, including smokeTrails.
			foreach (AParticle particle in mFactory.particles)
			{
				if (particle.managerID == mManagerID)
				{
					switch (particle.typeParticle)
					{
						case ETypeParticle.none:
							break;
						case ETypeParticle.point:
							emitterPoint.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.SFX:
							emitterSFX.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.label:
							emitterLabel.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.sprite:
							emitterSprite.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.flameSmoke:
							emitterFlameSmoke.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.flash:
							emitterFlash.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.flyingSparks:
							emitterFlyingSparks.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.pointWave:
							emitterPointWave.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						case ETypeParticle.smokeTrails:
							emitterSmokeTrails.onDrawParticleAdditive(spriteBatch, camera, particle);
							break;
						default:
							break;
					}
				}
			}
			spriteBatch.end();

			spriteBatch.begin();
			// After pass, used only by sprite particles, which are batched last and so draw over
			// both earlier passes.
			foreach (AParticle particle in mFactory.particles)
			{
				if (particle.managerID == mManagerID)
				{
					switch (particle.typeParticle)
					{
						case ETypeParticle.sprite:
							emitterSprite.onDrawParticleAfter(spriteBatch, camera, particle);
							break;
					}
				}
			}
			spriteBatch.end();

			// Particles marked for removal while drawing, such as off-screen ones, stay in the
			// pool until update purges them.
			mBlocking = false;
		}
		public void update(TimeSpan gameTime)
		{
			mBlocking = true;
			bool blocking = false;

			// Every emitter caches the step first, since its per-particle update reads that cached
			// value.
			emitterSFX.onUpdate(gameTime);
			emitterPoint.onUpdate(gameTime);
			emitterLabel.onUpdate(gameTime);
			emitterSprite.onUpdate(gameTime);

			emitterFlameSmoke.onUpdate(gameTime);
			emitterFlash.onUpdate(gameTime);
			emitterFlyingSparks.onUpdate(gameTime);
			emitterPointWave.onUpdate(gameTime);
			emitterSmokeTrails.onUpdate(gameTime);			

			foreach (AParticle particle in mFactory.particles)
			{
				// id is read before the emitter runs, so a particle removed during its own update
				// does not set the flag here. It is no longer drawn, and it is purged on a later
				// update when it is seen as -1.
				int id = particle.managerID;
				if (id == mManagerID)
				{
					switch (particle.typeParticle)
					{
						case ETypeParticle.point:
							emitterPoint.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.SFX:
							emitterSFX.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.label:
							emitterLabel.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.sprite:
							emitterSprite.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.flameSmoke:
							emitterFlameSmoke.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.flash:
							emitterFlash.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.flyingSparks:
							emitterFlyingSparks.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.pointWave:
							emitterPointWave.onUpdateParticle(gameTime, particle);
							break;
						case ETypeParticle.smokeTrails:
							emitterSmokeTrails.onUpdateParticle(gameTime, particle);
							break;
						default:
							break;
					}
				}
				else if (id < 0)
				{
					blocking = true;
				}
			}

			// Releases every marked particle one at a time, restarting the scan after each removal
			// because the collection changed.
			while (blocking)
			{
				blocking = false;
				foreach (AParticle particle in mFactory.particles)
				{
					if (particle.managerID == -1)
					{
						blocking = true;
						mFactory.removeParticle(particle);
						mFactory.particles.resetEnumerator();
						break;
					}
				}
			}

			mBlocking = false;
		}

		AParticleFactory mFactory;
		readonly ICamera mCamera = new AParticleCamera();
		/// <summary>
		/// Stays -1 only until the constructor registers with the factory.
		/// </summary>
		int mManagerID = -1;
	}
}
