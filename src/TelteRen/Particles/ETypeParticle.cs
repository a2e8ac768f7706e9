namespace TelteRen.Particles
{
	/// <summary>
	/// Which emitter draws and moves a particle.
	/// </summary>
	public enum ETypeParticle
	{
		none,
		point,
		SFX,
		label,
		sprite,
		flameSmoke,
		flash,
		flyingSparks,
		pointWave,
		smokeTrails
	}
}
