// Stand-in for the maker's SDK namespace SBHWtaHENM: empty, declared only so the scripts'
// "using SBHWtaHENM;" compile.
namespace SBHWtaHENM
{
    // A namespace exists in C# only when it has a member; this empty class anchors it.
    internal static class NamespaceAnchor
    {
    }
}
