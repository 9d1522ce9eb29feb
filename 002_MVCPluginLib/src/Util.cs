/*
 * Internal class with no members.
 */
namespace MVCPluginLib
{
    class Util
    {
    }
}
