/*
 * Base class for particle emitters. Particles come from the shared engine and are tagged with the
 * emitter's type on allocation. Removal clears that tag before handing the particle back.
 * Subclasses supply the type, per-frame and per-particle updates, and three draw passes.
 */
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;

namespace TelteRen.Particles
{
    public abstract class AParticleEmitter
    {
        protected readonly AParticleEngine particleEngine;
        public abstract  ETypeParticle type();
        public abstract void onUpdate(System.TimeSpan gameTime);
        public abstract void onUpdateParticle(System.TimeSpan gameTime, AParticle particle);
        public abstract void onDrawParticle(ASpriteBatch spriteBatch, ICamera camera, AParticle particle);
        public abstract void onDrawParticleAdditive(ASpriteBatch spriteBatch, ICamera camera, AParticle particle);
        public abstract void onDrawParticleAfter(ASpriteBatch spriteBatch, ICamera camera, AParticle particle);
        public AParticleEmitter(AParticleEngine manager)
        {
            particleEngine = manager;
        }
        public AParticle newParticle() {
            AParticle particle=particleEngine.newParticle();
            // The tag links the pooled particle to this emitter, because the engine hands out
            // untyped instances.
            particle.typeParticle = type();
            return particle;
        }
        public void removeParticle(AParticle obj) {
            // Resetting to none before release keeps a returned particle from still claiming this
            // emitter.
            obj.typeParticle = ETypeParticle.none;
            particleEngine.removeParticle(obj);
        }
    }
}
