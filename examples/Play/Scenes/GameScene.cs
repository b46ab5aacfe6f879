using UnityEngine;

namespace Play
{
    public static class GameScene
    {
        public static void Build() { }
    }
}
