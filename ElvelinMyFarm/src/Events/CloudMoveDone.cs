/*
 * Message naming a cloud whose move ended; CloudFactory then removes and disposes it.
 */
using CocosSharp;

using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Events
{
    public class CloudMoveDone
    {
        public Cloud Sender { get; set; }

        public CloudMoveDone(Cloud cloud)
        {
            Sender = cloud;
        }
    }
}
