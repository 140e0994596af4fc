/*
 * Internal contract for entities that play a sound on request.
 */
namespace Elvelin.MyFarm.Sounds
{
    interface IEntityWithSound
    {
        void PlaySound();
    }
}
