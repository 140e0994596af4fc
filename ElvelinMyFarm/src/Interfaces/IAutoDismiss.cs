namespace Elvelin.MyFarm.Interfaces
{
    /// <summary>
    /// Marks objects that get an AutoDismiss child when they are built.
    /// </summary>
    public interface IAutoDismiss
    {
    }
}
