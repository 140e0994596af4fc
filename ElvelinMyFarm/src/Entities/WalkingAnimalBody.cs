/*
 * Holds an animal's body sprite sheet and the frame action that WalkingAnimal.Walk loops while the
 * animal moves.
 */
using Elvelin.MyFarm.Animations;

namespace Elvelin.MyFarm.Entities
{
    public class WalkingAnimalBody : BaseEntitySheet
    {
       public FramesAction WalkAction;

        public WalkingAnimalBody(string spriteUrl):base(spriteUrl)
        {
            WalkAction = new FramesAction(this, null, 0.1f);
        }

    }
}
