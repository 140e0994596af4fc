/*
 * Message naming the walking animal that is talking.
 */
using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Events
{
    public class WalkingAnimalTalk
    {
        public WalkingAnimal Sender { get; set; }

        public WalkingAnimalTalk(WalkingAnimal animal)
        {
            Sender = animal;
        }
    }
}
