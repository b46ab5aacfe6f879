// Game (3): the background (built before GameManager, so that the dynamic-back original, woken
// by GameManager.Start and destroyed at the end of that frame, gets no Update uninitialised); the
// game UI (PauseButton, the PausePanel with ResumeButton / ToTitleButton / ToStageSelectButton,
// DistanceBar, DistanceLabel, the Help panel that a tap closes, ResultLabel); GameManager,
// MapManager with the BestLine, PlayerController, the fall-through catcher and the main camera
// under its parent. The stage comes from Data/StageN.
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static class GameScene
    {
        public static void Build()
        {
            var root = Obj("UI Root");
            BuildBackground(Obj("Background", root.transform));
            BuildUI(Obj("GameUI", root.transform));

            Add<GameManager>(Obj("GameManager"));
            var bestLine = Obj("BestLine", y: 0.25f);
            Add<BoxCollider>(bestLine, ("size", new Vector3(8, 1, 0.2f)), ("isTrigger", true));
            Add<BestLine>(bestLine);
            Add<MapManager>(Obj("MapManager"), ("_bestLine", bestLine));
            Add<PlayerController>(Obj("PlayerController"));
            Add<FallThroughCatcher>(Obj("FallThroughCatcher"));

            var camera = Obj("MainCamera", Obj("CameraParent").transform, tag: TagName.MAIN_CAMERA);
            Add<Camera>(camera);
            Add<CameraController>(camera);
        }

        static void BuildBackground(GameObject back)
        {
            Add<BackGroundScaling>(back);
            var atlas = EngineHost.BuildAsset(() => Obj("BlankAtlas")).AddComponent<UIAtlas>();
            UISprite S(string name) => Sprite(name, back.transform, "main_back_1");
            var ground = S("Ground");
            ground.atlas = atlas;
            for (int group = 0; group < 2; group++)
                Add<TweenPosition>(ground.gameObject, ("tweenGroup", group), ("from", new Vector3(0, -300)), ("to", Vector3.zero), ("duration", 0.5f), ("enabled", false));

            // The original of the flying backs: moves across, its sprite child fades and grows in.
            var dynamic = Obj("DynamicBack", back.transform, active: false);
            Add<TweenPosition>(dynamic, ("style", UITweener.Style.Loop));
            Add<DynamicBack>(dynamic);
            var piece = Sprite("Piece", dynamic.transform, "main_back_1_fore").gameObject;
            Add<TweenAlpha>(piece, ("from", 0f), ("to", 1f), ("style", UITweener.Style.Loop));
            Add<TweenScale>(piece, ("from", Vector3.one * 0.3f), ("style", UITweener.Style.Loop));
            Add<TweenPosition>(piece, ("from", new Vector3(-300, 0)), ("to", new Vector3(300, -400)), ("style", UITweener.Style.Loop));

            var initial = Obj("InitialDynamicBacks", back.transform);
            Add<TweenPosition>(initial, ("to", new Vector3(0, -800)));
            for (int i = 1; i <= 3; i++) Sprite("InitialBack" + i, initial.transform, "main_back_1_fore", i * 150 - 300, 200);

            Add<BackgroundManager>(back,
                ("_staticBack", S("StaticBack")), ("_cloud1", S("Cloud1")), ("_cloud2", S("Cloud2")), ("_bigCloud", S("BigCloud")),
                ("_ground", ground), ("_star", S("Star")), ("_fog", S("Fog")),
                ("_dynamicBackOrizinal", dynamic), ("_initialDynamicBacks", initial));
        }

        static void BuildUI(GameObject ui)
        {
            var pausePanel = Obj("PausePanel", ui.transform, active: false);
            Sprite("PauseBack", pausePanel.transform, "main_pause_back");
            Add<ResumeButtonAssistant>(Button("ResumeButton", pausePanel.transform, y: 100).gameObject, ("_pausePanel", pausePanel));
            Add<ToTitleButtonAssistant>(Button("ToTitleButton", pausePanel.transform).gameObject, ("_location", ToTitleButtonAssistant.Location.Game));
            Add<ToStageSelectButtonAssistant>(Button("ToStageSelectButton", pausePanel.transform, y: -100).gameObject);

            var topUI = Obj("TopUI", ui.transform, 0, 520);
            Add<PauseButtonAssistant>(Button("PauseButton", topUI.transform, x: 260).gameObject);
            var bar = Add<UIProgressBar>(Obj("DistanceBar", topUI.transform, -40));
            var label = Label("DistanceLabel", topUI.transform, "0%", 160);

            var help = Obj("Help", ui.transform, active: false);
            help.AddComponent<UIPanel>();
            Sprite("HelpImage", help.transform, "main_help");
            var gameHelp = Add<GameHelp>(help, ("_topUI", topUI));
            Host.Covers.RemoveAll(c => !c);
            Host.Covers.Add(help);

            var result = Label("ResultLabel", ui.transform, "", 0, 100);
            Add<TweenScale>(result.gameObject, ("from", Vector3.zero), ("duration", 0.3f), ("enabled", false));

            Add<GameUIManager>(ui, ("_pausePanel", pausePanel), ("_distanceBar", bar), ("_distancePerLabel", label),
                ("_help", gameHelp), ("_resultLabel", result));
        }
    }
}
