using UnityEngine;

namespace Play
{
    public static class LoadScene
    {
        public static void Build() { }
    }
}
