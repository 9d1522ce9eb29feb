/*
 * Declares an interface with one parameterless void method, foobar.
 */
namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// Without an access modifier, the interface is internal to this assembly.
    /// </summary>
    interface SomeInterface
    {
        void foobar();
    }
}
