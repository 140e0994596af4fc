namespace Elvelin.MyFarm.Interfaces
{
    /// <summary>
    /// Marks dynamic objects that stay where they are put.
    /// </summary>
    public interface INotMoving
    {
    }
}
