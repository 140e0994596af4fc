/*
 * Builds a group of three rabbits spread around the default start point and hands them to the base
 * group as WalkingAnimals. Only the hatted third rabbit gets a talk bubble, so ShowTalkBubble
 * delegates to it.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class RabbitGroup : WalkingAnimalsGroup
    {
        Rabbit rabbit3;
        public RabbitGroup()
        {
            var rabbit1 = new Rabbit();
            var rabbit2 = new Rabbit(false, true);
            rabbit3 = new Rabbit(true);
            var gs = GlobalSettings.Instance;

            //rabbit 1 position
            rabbit1.StartPoint = new CCPoint(rabbit1.StartPoint.X - rabbit1.ScaledContentSize.Width * 0.4f, rabbit1.StartPoint.Y);
            rabbit1.Position = rabbit1.StartPoint;
            // Every hidden point is measured from rabbit1's width: gs.MaxX plus 1, 2 and 0.5
            // widths for rabbit1, rabbit3 and rabbit2. With a width of 100, their hidden x values
            // are gs.MaxX + 100, + 200 and + 50.
            rabbit1.HiddenPointRight = new CCPoint(gs.MaxX + rabbit1.ScaledContentSize.Width, rabbit1.StartPoint.Y);

            //rabbit 3 position
            rabbit3.ScaleCustom = 1.3f;
            // rabbit3's scale is set on the line above, before this offset reads its
            // ScaledContentSize. The rabbit moves right by a fifth of that width and down by a
            // tenth of its height.
            rabbit3.StartPoint = new CCPoint(rabbit3.StartPoint.X + rabbit3.ScaledContentSize.Width * 0.2f, rabbit3.StartPoint.Y - rabbit3.ScaledContentSize.Height / 10);
            rabbit3.Position = rabbit3.StartPoint;
            rabbit3.HiddenPointRight = new CCPoint(gs.MaxX + rabbit1.ScaledContentSize.Width * 2, rabbit3.StartPoint.Y);

            //rabbit 2 position
            rabbit2.StartPoint = new CCPoint(rabbit2.StartPoint.X - rabbit2.ScaledContentSize.Width * 0.9f, rabbit2.StartPoint.Y - rabbit2.ScaledContentSize.Height / 10);
            // rabbit2 sits 0.9 of its width left of the default start, against 0.4 for rabbit1, so
            // it is the leftmost of the three and a tenth of its height lower.
            rabbit2.Position = rabbit2.StartPoint;
            rabbit2.HiddenPointRight = new CCPoint(gs.MaxX + rabbit1.ScaledContentSize.Width * 0.5f, rabbit2.StartPoint.Y);


            rabbit3.TalkBubble = new TalkBubble();
            rabbit3.TalkBubble.ScaleCustom = 0.8f;
            rabbit3.TalkBubble.Position = PointFactory.GetScaled(30,280);
            rabbit3.AddChild(rabbit3.TalkBubble);
            WalkingAnimals = new List<WalkingAnimal>() { rabbit1, rabbit2, rabbit3 };
        }

        public override Task ShowTalkBubble()
        {
            return rabbit3.ShowTalkBubble();
        }
    }
}
