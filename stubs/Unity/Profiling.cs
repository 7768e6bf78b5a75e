// Stand-in for UnityEngine.Profiling: nothing is measured.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
