/*
 * Contract for walking animals: talking, click handling, walking to a point, entering and leaving
 * at either side, and a point hit test whose factor and minSize default to 1 and 100.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Entities;
using CocosSharp;

namespace Elvelin.MyFarm.Interfaces
{
    public interface IWalkingAnimal
    {
        BoxEntity Box { get; set; }
        bool IsWalking { get; }

        Task Talk();
        Task ShowTalkBubble();
        void OnClick(CCPoint point);
        Task Walk(CCPoint location);
        void WalkinFromRight();
        void WalkinFromLeft();
        void WalkoutRight();
        void WalkoutLeft();
        bool ContainsPoint(CCPoint point, float factor = 1, float minSize = 100);
    }
}
