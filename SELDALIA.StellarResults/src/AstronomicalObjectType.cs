using System;

namespace SELDALIA.StellarResults
{
    /// <summary>Celestial Object type.</summary>
	public enum AstronomicalObjectType
	{
		/// <summary>Unknown type.</summary>
		Unknown = 0,

		/// <summary>Celestial object type.</summary>
		Star = 1,

		/// <summary>Celestial object type.</summary>
		DoubleStar = 2,

		/// <summary>Celestial object type.</summary>
		ManmadeSatellite = 3,

		/// <summary>Celestial object type.</summary>
		SupernovaRemnant = 4,

		/// <summary>Celestial object type.</summary>
		GlobularCluster = 5,

		/// <summary>Celestial object type.</summary>
		OpenCluster = 6,

		/// <summary>Celestial object type.</summary>
		Nebula = 7,

		/// <summary>Celestial object type.</summary>
		OpenClusterAndNebula = 8,

		/// <summary>Celestial object type.</summary>
		PlanetaryNebula = 9,

		/// <summary>Celestial object type.</summary>
		Galaxy = 10,

		/// <summary>Celestial object type.</summary>
		Planet = 11,

		/// <summary>Celestial object type.</summary>
		Asteroid = 12,

		/// <summary>Celestial object type.</summary>
		Comet = 13,

		/// <summary>Celestial object type.</summary>
		CenterLock = 14
	}
}
