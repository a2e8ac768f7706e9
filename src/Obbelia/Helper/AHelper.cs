/*
 * Singleton holding one shared Random; the constructor discards its first value.
 */
using System;

namespace Obbelia.Helper
{
	public class AHelper : ASingleton<AHelper>
	{
		public readonly Random random = new Random();
		public AHelper ()
		{
			random.Next();
		}

	}

}
