// Load (2), loaded over StageSelect (or alone after stage 5): its button asks for Game.
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static class LoadScene
    {
        public static void Build()
        {
            var root = Obj("LoadPanel");
            Sprite("LoadBack", root.transform, "load_back");
            Add<LoadEndButtonAssistant>(Button("LoadEndButton", root.transform, y: -300).gameObject);
        }
    }
}
