// Stand-in for UnityEngine.Random: a pseudo-random source with the engine's float range (max inclusive).

namespace UnityEngine
{
    public static partial class Random
    {
        static System.Random s_Random = new System.Random();

        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
    }
}
