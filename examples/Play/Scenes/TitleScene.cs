using UnityEngine;

namespace Play
{
    public static class TitleScene
    {
        public static void Build() { }
    }
}
