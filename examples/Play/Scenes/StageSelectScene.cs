// StageSelect (1): StageSelectManager with a three-page menu (Stage1Button..Stage3Button, one a
// page, paged by swipes), StageSelectPanel whose button unit slides (LeftArrow / RightArrow) to the
// page with Stage4Button..Stage6Button, the scrolling list, the adjuster and BackButton.
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static class StageSelectScene
    {
        public const float PageWidth = 640f;

        public static void Build()
        {
            var root = Obj("UI Root");
            Add<Lean.Touch.LeanTouch>(Obj("LeanTouch"));
            var manager = Add<StageSelectManager>(Obj("StageSelectManager"));

            var top = Obj("TopPanel", root.transform);
            var center = Obj("CenterPanel", root.transform);
            var bottom = Obj("BottomPanel", root.transform);
            Button("BackButton", top.transform, manager, nameof(StageSelectManager.BackTitle), -250, 0);
            var pager = Sprite("Pager", top.transform, "level_page_1", 0, -60);

            // The menu: one stage button and one back widget a page; only the first page's button is enabled.
            var menuGroup = Obj("MenuGroup", center.transform);
            var menu = new GameObject[3];
            var backs = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                backs[i] = Sprite("PageBack" + (i + 1), center.transform, "level_back_" + (i + 1)).gameObject;
                var button = StageButton(i + 1, menuGroup.transform, manager, i * PageWidth, 0);
                menu[i] = button.gameObject;
                if (i == 0) continue;
                backs[i].GetComponent<UISprite>().alpha = 0f;
                button.enabled = false;
                button.GetComponent<UISprite>().alpha = 0.60784316f;
            }
            SetAll(manager, ("menuGroup", menuGroup), ("stageMenu", menu), ("back", backs), ("pager", pager));

            // The panel: a unit that slides one page over, with stages 4-6 on its forward page.
            var panelObject = Obj("StageSelectPanel", bottom.transform);
            var panel = panelObject.AddComponent<StageSelectPanel>();
            var unit = Obj("ButtonUnit", panelObject.transform);
            var slide = Add<TweenPosition>(unit, ("from", Vector3.zero), ("to", new Vector3(-PageWidth, 0, 0)), ("duration", 0.2f));
            slide.enabled = false;
            for (int no = 4; no <= 6; no++) StageButton(no, unit.transform, manager, PageWidth + (no - 5) * 200, 0);
            var left = Button("LeftArrow", panelObject.transform, panel, nameof(StageSelectPanel.MoveLeft), -280, 0);
            var right = Button("RightArrow", panelObject.transform, panel, nameof(StageSelectPanel.MoveRight), 280, 0);
            left.GetComponent<UISprite>().spriteName = "main_select_btn_left_1";
            right.GetComponent<UISprite>().spriteName = "main_select_btn_right_1";
            SetAll(panel, ("_buttonUnit", unit), ("_leftBttuon", left.gameObject), ("_rightButton", right.gameObject));

            // The scrolling list: two screen-high backgrounds and the top one.
            var view = Obj("ScrollView", root.transform);
            var viewPanel = view.AddComponent<UIPanel>();
            var content = Obj("ScrollContent", view.transform);
            var backList = new System.Collections.Generic.List<UISprite>();
            for (int i = 0; i < 2; i++)
            {
                var s = Sprite("ScrollBack" + (i + 1), content.transform, "level_scroll_back", 0, i * 1136);
                s.width = 640;
                s.height = 1136;
                backList.Add(s);
            }
            var topBack = Sprite("TopBack", content.transform, "level_scroll_top", 0, 2 * 1136);
            topBack.width = 640;
            topBack.height = 200;
            Add<StageSelectScroll>(content, ("BackSpriteList", backList), ("TopBackSprite", topBack), ("ScrollViewPanel", viewPanel));

            Add<StageSelectUIAdjuster>(root, ("_topPanel", top), ("_centerPanel", center), ("_bottomPanel", bottom));
            Add<StageSelectUICreator>(Obj("StageSelectUICreator"), ("_stageSelectPanel", panelObject));
        }

        // A stage button: UIButton, UISprite, its assistant with the stage number and best label; onClick chooses it.
        static UIButton StageButton(int no, Transform parent, StageSelectManager manager, float x, float y)
        {
            var button = Button("Stage" + no + "Button", parent, manager, nameof(StageSelectManager.SelectStage), x, y);
            var best = Label("Stage" + no + "Best", button.transform, "", 0, -50);
            Add<StageSelectButtonAssistant>(button.gameObject, ("_stageNo", no), ("_bestLabel", best));
            return button;
        }

        static void SetAll(Component c, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields) Set(c, field, value);
        }
    }
}
