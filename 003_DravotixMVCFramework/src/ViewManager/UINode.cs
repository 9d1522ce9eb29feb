/*
 * Declares an empty generic class with one type parameter and no members.
 */
namespace Dravotix.MVCFramework.ViewManager
{
    public class UINode<UIDataType>
    {
    }
}
