/*
 * Pairs a big and a small boar that walk as one group. It pushes them apart from their shared
 * default start point and gives each an off-screen exit to the right. Only the big boar has a talk
 * bubble, so talk-bubble requests go to it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class BoarsGroup : WalkingAnimalsGroup
    {
        private Boar boarBig;

        public BoarsGroup()
        {
            boarBig = new Boar();
            var boarSmall = new BoarSmall();

            var globalS = GlobalSettings.Instance;

            // Example: if Gs.MaxX is 1000, the default X is 600. A big boar 200 wide moves to 500
            // and exits at 1000 + 320 = 1320. The small boar exits at 1000 + 200 = 1200, which
            // uses the big boar's width.
            boarBig.StartPoint = new CCPoint(boarBig.StartPoint.X - boarBig.ScaledContentSize.Width*0.5f,
                boarBig.StartPoint.Y);
            boarBig.Position = boarBig.StartPoint;
            boarBig.HiddenPointRight = new CCPoint(globalS.MaxX + boarBig.ScaledContentSize.Width * 1.6f,
                boarBig.StartPoint.Y);

            boarSmall.StartPoint = new CCPoint(boarSmall.StartPoint.X + boarSmall.ScaledContentSize.Width*0.3f,
                boarSmall.StartPoint.Y);
            boarSmall.Position = boarSmall.StartPoint;
            boarSmall.HiddenPointRight = new CCPoint(globalS.MaxX + boarBig.ScaledContentSize.Width,
                boarSmall.StartPoint.Y);

            WalkingAnimals = new List<WalkingAnimal>() {boarBig, boarSmall};
        }

        public override Task ShowTalkBubble()
        {
            // The small boar has no TalkBubble, so only the big one can show it.
            return boarBig.ShowTalkBubble();
        }
    }
}
