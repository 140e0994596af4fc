/*
 * Holds an animal's head sprite sheet and the frame action that WalkingAnimal.Talk runs once for
 * the mouth while the talk sound plays.
 */
using Elvelin.MyFarm.Animations;

namespace Elvelin.MyFarm.Entities
{
    public class WalkingAnimalHead: BaseEntitySheet
    {
        public FramesAction TalkAction;

        public WalkingAnimalHead(string spriteUrl):base(spriteUrl)
        {
            TalkAction = new FramesAction(this, null, 0.1f);
        }
    }
}
