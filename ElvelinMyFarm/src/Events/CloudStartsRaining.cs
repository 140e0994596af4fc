/*
 * Message naming a cloud that began raining; CloudFactory then checks whether to show the rainbow.
 */
using CocosSharp;

using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Events
{
    public class CloudStartsRaining
    {
        public Cloud Sender { get; set; }

        public CloudStartsRaining(Cloud cloud)
        {
            Sender = cloud;
        }
    }
}
