/*
 * Adds a parameterless OnClick to the IDynamicObject contract.
 */
namespace Elvelin.MyFarm.Interfaces
{
    public interface IDynamicLandObject : IDynamicObject
    {
        void OnClick();
    }
}
