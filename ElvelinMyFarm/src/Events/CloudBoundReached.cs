/*
 * Message naming a cloud that reached its bound; CloudFactory then sends in its replacement.
 */
using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Events
{
    public class CloudBoundReached
    {
        public Cloud Sender { get; set; }

        public CloudBoundReached(Cloud cloud)
        {
            Sender = cloud;
        }
    }
}
