using UnityEngine;

namespace Play
{
    public static class ResultScene
    {
        public static void Build() { }
    }
}
