/*
 * Common contract of the fly actions: a speed, the entity to move, and Run, which moves it to a
 * location.
 */
using Elvelin.MyFarm.Entities;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Interfaces
{
    public interface IFlyAction
    {
        float Speed { get; set; }
        BaseEntity Parent { get; }

        Task<CCActionState> Run(CCPoint location);
    }
}
