// Stand-in for MoreMountains.Tools: src/ only imports the namespace and calls none of its members.
namespace MoreMountains.Tools
{
    public static class MMMaths
    {
    }
}
