// Title (0): the common object, TitleManager, the fall-through catcher, the buttons with their
// assistants, the help panel, the screen adjuster and the UI camera.
// Buttons: GameStartButton, MuteButton / UnmuteButton, HelpButton (then HelpCloseButton or a tap),
// RankingButton, TweetButton, AdButton, MoreAppsButton, PastAppButton.
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static class TitleScene
    {
        /// <summary>
        /// CommonObject is built before anything else, and TitleManager and FallThroughCatcher get
        /// their own objects outside the UI root.
        /// </summary>
        public static void Build()
        {
            CommonObject.Build();
            Add<TitleManager>(Obj("TitleManager"));
            Add<FallThroughCatcher>(Obj("FallThroughCatcher"));

            var root = Obj("UI Root");
            var camera = Obj("UICamera", root.transform);
            // The UI camera is orthographic, and CameraSizeAdjuster is given 6 as its basis size.
            Add<Camera>(camera, ("orthographic", true));
            Add<CameraSizeAdjuster>(camera, ("_basisCameraSize", 6f));

            var back3 = Sprite("Back3", root.transform, "title_back3", 0, 1);
            Sprite("Logo", root.transform, "title_logo", 0, 250);
            Add<TitleRecordLabel>(Label("RecordLabel", root.transform, "", 0, 120).gameObject);
            Add<GameStartButtonAssistant>(Button("GameStartButton", root.transform, y: -100).gameObject);

            // The bottom row sits 51 up, and its buttons are spaced 80 apart from -240 to 240:
            // sound, help, ranking, tweet, ad, more apps, past app.
            var bottom = Obj("BottomButtons", root.transform, 0, 51);
            var mute = Button("MuteButton", bottom.transform, x: -240).gameObject;
            var unmute = Button("UnmuteButton", bottom.transform, x: -240).gameObject;
            // Mute and unmute overlap at -240; each assistant is told whether it is the mute one
            // and holds the other button.
            Add<SoundButtonAssistant>(mute, ("_isMuteButton", true), ("_anotherButton", unmute));
            Add<SoundButtonAssistant>(unmute, ("_isMuteButton", false), ("_anotherButton", mute));

            // The help panel starts inactive. HelpButton is handed it as _help, and
            // HelpCloseButton calls TitleHelp.OnClick by name.
            var help = Obj("TitleHelp", root.transform, active: false);
            Sprite("HelpImage", help.transform, "title_help");
            var titleHelp = Add<TitleHelp>(help);
            Button("HelpCloseButton", help.transform, titleHelp, nameof(TitleHelp.OnClick), 240, 400);
            Add<HelpButtonAssistant>(Button("HelpButton", bottom.transform, x: -160).gameObject, ("_help", help));

            Add<RankingButtonAssistant>(Button("RankingButton", bottom.transform, x: -80).gameObject);
            Add<TweetButtonAssistant>(Button("TweetButton", bottom.transform).gameObject, ("_location", ShareLocation.Title));
            Add<TitleAdButtonAssistant>(Button("AdButton", bottom.transform, x: 80).gameObject, ("_type", WallAdButtonType.Button));
            var moreApps = Button("MoreAppsButton", bottom.transform, x: 160).gameObject;
            // The new badge is a child of the more-apps button, 30 up and 30 right of its centre,
            // and is handed to its assistant as _newBadge.
            var badge = Sprite("NewBadge", moreApps.transform, "title_new", 30, 30).gameObject;
            Add<CommonButtonAssistan>(moreApps, ("_newBadge", badge));
            Add<PastAppButtonAssistant>(Button("PastAppButton", bottom.transform, x: 240).gameObject);

            // Back3 is made near the start but only handed over here, to TitleUIAdjuster along
            // with the bottom row.
            Add<TitleUIAdjuster>(root, ("_bottomButtons", bottom), ("_back3", back3.gameObject));
        }
    }
}
