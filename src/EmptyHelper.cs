/*
 * Declares an empty class in the sample namespace; it has no members.
 */
namespace Sample6_Compositor
{
    class EmptyHelper
    {
    }
}
