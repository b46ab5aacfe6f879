// Result (4): ResultManger with the percent and new-record badge, ResultSprite with the clear or
// game-over art, the buttons (RetryButton, NextLevelButton, TweetButton, ToTitleButton,
// ToStageSelectButton) at their basis layout, ResultUIAdjuster, and EndingManager's two endings.
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static class ResultScene
    {
        /// <summary>
        /// Builds the result screen: a UI root with the result panel, the button row and the
        /// endings. Each pair given to Add names a field of the new component and its value, so an
        /// object must exist before it is handed over.
        /// </summary>
        public static void Build()
        {
            var root = Obj("UI Root");

            // ResultBack sits 50 up from the root, and all the result art and text are its
            // children, so moving it moves them together.
            var resultBack = Obj("ResultBack", root.transform, 0, 50);
            var art = Sprite("ResultTitle", resultBack.transform, "ending_gameover_title", 0, 200);
            var back = Sprite("Back", resultBack.transform, "ending_gameover_back");
            // The flare starts inactive and is only handed to ResultSprite as _flare.
            var flare = Sprite("Flare", resultBack.transform, "ending_flare", 0, 200, active: false);
            var scoreBg = Sprite("ScoreBg", resultBack.transform, "ending_score_bg", 0, 40);
            var scoreCaption = Sprite("ScoreCaption", resultBack.transform, "ending_score", 0, 80);
            var scoreNew = Sprite("ScoreNew", resultBack.transform, "ending_score_new", 120, 80);
            // ResultSprite gets the sprite components for _back, _flare and _scoreBg but the
            // GameObjects for scoreLbl and scoreNew.
            Add<ResultSprite>(art.gameObject, ("_back", back), ("_flare", flare), ("_scoreBg", scoreBg),
                ("scoreLbl", scoreCaption.gameObject), ("scoreNew", scoreNew.gameObject));
            var resultLabel = Label("ResultLabel", resultBack.transform, "", 0, 40);
            var bestLabel = Label("BestLabel", resultBack.transform, "", 0, -10);
            // The badge sits 150 right of the result label, both at height 40, like the best-score
            // effect object.
            var badge = Sprite("NewRecordBadge", resultBack.transform, "ending_new_record", 150, 40);
            var effect = Obj("BestScoreEffect", resultBack.transform, 0, 40);
            // ResultManger sits on its own object outside the UI root, with the badge passed as
            // _newRecordBatch.
            Add<ResultManger>(Obj("ResultManager"), ("_resultLabel", resultLabel), ("_bestLabel", bestLabel),
                ("_bestScoreEffect", effect), ("_newRecordBatch", badge.gameObject));

            var buttons = Obj("Buttons", root.transform, 0, -300);
            var retry = Button("RetryButton", buttons.transform, y: 11).gameObject;
            Add<RetryButtonAssistant>(retry);
            // Retry and next level share the spot (0, 11) in the button row, and next level is
            // handed the retry button.
            var next = Button("NextLevelButton", buttons.transform, y: 11).gameObject;
            Add<NextLevelButtonAssistant>(next, ("_retryButton", retry));
            var tweet = Button("TweetButton", buttons.transform, x: 230, y: -20).gameObject;
            Add<TweetButtonAssistant>(tweet, ("_location", ShareLocation.Result));
            var toTitle = Button("ToTitleButton", buttons.transform, x: -230, y: -20).gameObject;
            Add<ToTitleButtonAssistant>(toTitle, ("_location", ToTitleButtonAssistant.Location.Result));
            var toStageSelect = Button("ToStageSelectButton", buttons.transform, x: -230, y: 90).gameObject;
            Add<ToStageSelectButtonAssistant>(toStageSelect);

            Add<ResultUIAdjuster>(root, ("_resultBack", resultBack), ("_retryButton", retry), ("_nextLevelButton", next),
                ("_tweetButton", tweet), ("_toTitleButton", toTitle), ("_toStageSelectButton", toStageSelect));

            var endings = Obj("Endings", root.transform);
            var normal = Obj("NormalEnding", endings.transform);
            // Only the normal ending starts active; EndingManager gets both.
            var allClear = Obj("AllClearEnding", endings.transform, active: false);
            Add<EndingManager>(Obj("EndingManager"), ("normal", normal), ("allClear", allClear));
        }
    }
}
