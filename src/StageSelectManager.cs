/*
 * Stage select screen with three pages that the user swipes left or right. idx is the current
 * page, numbered from 1, and is used to index the stageMenu and back arrays with idx-1. A page
 * change dims and disables the outgoing page's button, crossfades the backgrounds, slides the menu
 * group by moveX, and after 0.2 s enables and brightens the new page. While tweening is set,
 * swipes and stage selection are ignored.
 */
using UnityEngine;
using Lean.Touch;

public class StageSelectManager : SingletonMonoBehaviour<StageSelectManager>
{
	[SerializeField]
	private GameObject menuGroup;
      
    [SerializeField]
    private GameObject[] stageMenu;

    [SerializeField]
    private GameObject[] back;

	[SerializeField]
	private UISprite pager;

	private float moveX;
	private bool tweening;
	/// <summary>
	/// Pages run from 1 to 3 and the screen starts on the first.
	/// </summary>
	private int idx = 1;
	
	protected virtual void OnEnable ()
	{
		// Add the events.
		LeanTouch.OnFingerSwipe += OnFingerSwipe;
	}
	
	protected virtual void OnDisable ()
	{
		// Remove the events.
		LeanTouch.OnFingerSwipe -= OnFingerSwipe;
	}

	public void OnFingerSwipe (LeanFinger finger)
	{
		if(tweening)
		{
			return;
		}

		Vector2 delta = finger.SwipeScreenDelta;
		
		// A swipe counts as leftward only when its horizontal part is larger than its vertical
		// part; (-100, 30) moves to the next page, while (-20, 50) does nothing.
		if (delta.x < -Mathf.Abs(delta.y))
		{
			tweening = true;

			// On the last page the swipe is ignored and the flag is cleared at once.
			if(idx < 3)
			{
				stageMenu[idx-1].GetComponent<UIButton>().enabled = false;

				UISprite sprite = stageMenu[idx-1].GetComponent<UISprite>();
				// The leaving page is dimmed to partial alpha while it slides away.
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.60784316f);

				TweenAlpha.Begin(back[idx-1],0.2f,0f);
				idx++;
				TweenAlpha.Begin(back[idx-1],0.2f,1f);

				pager.spriteName = "level_page_"+idx.ToString();
				// The group moves left by one page width to bring the next page into view.
				TweenPosition.Begin(menuGroup,0.25f,new Vector3(menuGroup.transform.localPosition.x - moveX,menuGroup.transform.localPosition.y,menuGroup.transform.localPosition.z));

				// The flag is cleared and the new page enabled only after the slide, which blocks
				// swipes in the middle of a tween.
				StartCoroutine(this.DelayMethod(0.2f,()=>
				{
                    tweening = false;
					stageMenu[idx-1].GetComponent<UIButton>().enabled = true;
					UISprite sprite2 = stageMenu[idx-1].GetComponent<UISprite>();
					sprite2.color = new Color(sprite2.color.r, sprite2.color.g, sprite2.color.b, 1f);
				}));
			}
			else
			{
				tweening = false;
			}
		}
		
		// A rightward swipe goes back one page, using the same horizontal-over-vertical test.
		if (delta.x > Mathf.Abs(delta.y))
		{
			tweening = true;

			if(idx > 1)
			{
				stageMenu[idx-1].GetComponent<UIButton>().enabled = false;
				UISprite sprite = stageMenu[idx-1].GetComponent<UISprite>();
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.60784316f);
				
				TweenAlpha.Begin(back[idx-1],0.2f,0f);
				idx--;
				TweenAlpha.Begin(back[idx-1],0.2f,1f);
				
				pager.spriteName = "level_page_"+idx.ToString();
				TweenPosition.Begin(menuGroup,0.2f,new Vector3(menuGroup.transform.localPosition.x + moveX,menuGroup.transform.localPosition.y,menuGroup.transform.localPosition.z));

				StartCoroutine(this.DelayMethod(0.2f,()=>
				{
                    tweening = false;
					stageMenu[idx-1].GetComponent<UIButton>().enabled = true;
					UISprite sprite2 = stageMenu[idx-1].GetComponent<UISprite>();
					sprite2.color = new Color(sprite2.color.r, sprite2.color.g, sprite2.color.b, 1f);
				}));
			}
			else
			{
				tweening = false;
			}
			
		}
	}

    void Awake()
    {
        if (this != SingletonMonoBehaviour<StageSelectManager>.Instance)
        {
            Destroy(this);
            return;
        }
    }

	void Start()
	{
		SingletonMonoBehaviour<BGMManager>.Instance.PlayBGM("BGM_Title", BGMManager.BGM_FADE_SPEED_RATE_IMMEDIATELY);

		// One page width is taken from the x offset of the second page's menu.
		moveX = Mathf.Abs(stageMenu[1].transform.localPosition.x);
    }

	public void BackTitle()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("Title");
    }

	public void SelectStage()
	{
		if(tweening)
		{
			return;
		}

        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
		
		// The stage number comes from the helper component on the button that was just pressed.
		int stageNo = UIButton.current.gameObject.GetComponent<StageSelectButtonAssistant>().StageNo;
		SingletonMonoBehaviour<CacheManager>.Instance.StageNo = stageNo;
		SingletonMonoBehaviour<CacheManager>.Instance.NeetToShowHelp = true;
		// The Load scene is loaded on top of this one rather than replacing it.
		Application.LoadLevelAdditive("Load");
        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene (SceneNo.LOAD, true);
	}
}
