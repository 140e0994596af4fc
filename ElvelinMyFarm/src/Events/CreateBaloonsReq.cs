/*
 * Message with no data; subscribers act on its type alone.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Events
{
    public class CreateBaloonsReq
    {
        public CreateBaloonsReq()
        {
        }
    }
}
