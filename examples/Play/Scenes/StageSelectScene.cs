using UnityEngine;

namespace Play
{
    public static class StageSelectScene
    {
        public static void Build() { }
    }
}
