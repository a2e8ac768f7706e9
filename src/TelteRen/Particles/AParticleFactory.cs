using Obbelia.Collections;

namespace TelteRen.Particles
{
	/// <summary>
	/// The particle pool shared by every particle engine; each engine registers for the ID it
	/// stamps on its particles.
	/// </summary>
	public class AParticleFactory
	{
		public readonly ACollectionConstLength<AParticle> particles = new ACollectionConstLength<AParticle>(1024);

		private int mCountManager;

		public int registrationManager(AParticleEngine engine)
		{
			return mCountManager++;
		}

		/// <summary>
		/// A particle from the pool, reset to its defaults.
		/// </summary>
		public AParticle newParticle()
		{
			AParticle particle = particles.getNew();
			particle.init();
			return particle;
		}

		public void removeParticle(AParticle particle)
		{
			particles.remove(particle);
		}
	}
}
