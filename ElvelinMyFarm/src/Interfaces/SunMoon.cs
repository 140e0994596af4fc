/*
 * Abstract entity type that adds no members to BaseEntity.
 */
using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Interfaces
{
	public abstract class SunMoon :BaseEntity
	{
		protected SunMoon () : base()
		{
		}

	}
}
