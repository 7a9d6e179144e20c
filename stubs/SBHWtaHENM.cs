// Stand-in for the maker's SDK namespace SBHWtaHENM: empty, declared so the scripts'
// "using SBHWtaHENM;" compile.
namespace SBHWtaHENM
{
}
