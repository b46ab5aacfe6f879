/*
 * Drives one animated background decoration: Init caches the child sprite and its tweens,
 * randomizes the child's flight path, then gives every tween in the hierarchy the same start delay
 * and a fixed 5 second duration and plays them. Update ties the sprite's draw depth to the root
 * position tween's progress. UpdateUISprite chooses the sprite and atlas by stage, and Stop
 * freezes the tweens. Init must run before Update, UpdateUISprite or Stop, because all of them use
 * the fields it fills.
 */
using UnityEngine;

public class DynamicBack : MonoBehaviour
{
	const float ANIMATION_TIME = 5f;

	GameObject _childObject;
	UISprite _sprite;

	TweenPosition _tweenPosition;
	TweenAlpha _tweenAlpha;
	TweenScale _tweenScale;

	public void Init(bool isLeft, float delay)
	{
		_childObject = transform.GetChild(0).gameObject;
		_sprite = _childObject.GetComponent<UISprite>();
		_tweenPosition = GetComponent<TweenPosition>();
		_tweenAlpha = _childObject.GetComponent<TweenAlpha>();
		_tweenScale = _childObject.GetComponent<TweenScale>();
		_sprite.alpha -= _tweenAlpha.from;
		_childObject.transform.localScale = _tweenScale.from;

		SetTweenPosition(_childObject, isLeft);
		SetDelay(gameObject, delay);
	}

	/// <summary>
	/// 左右反転するかしないか、ついでに出現位置をちょっとだけずらす
	/// </summary>
	void SetTweenPosition(GameObject target, bool isLeft)
	{
		var tweener = target.GetComponent<TweenPosition>();

		// Integer Random.Range excludes its maximum, so the extra height is 300 to 499.
		float heightRange = 300 + UnityEngine.Random.Range(0, 200);

		var start = tweener.from;
		// For the right side only the start x is mirrored: a tween starting at x -500 starts near
		// 500 instead.
		if (!isLeft)
		{
			start.x *= -1;
		}
		start.x += UnityEngine.Random.Range(-100, 100);
		start.y += heightRange;

		// The movement is measured on the tween's inspector values before they are overwritten
		// below, and it is subtracted for the right side. For example, with from.x -500 and to.x
		// 500 on the right, end.x is start.x minus 1000.
		var moveVec = tweener.to - tweener.from;

		var end = start;
		if (isLeft)
		{
			end += moveVec;
		}
		else
		{
			end -= moveVec;
		}
		end.x += UnityEngine.Random.Range(-100, 100);
		// Lifting the start and lowering the end by the same random amount makes the path drop 2 ×
		// heightRange more than the tween's own vertical movement.
		end.y -= heightRange;

		// The object is placed at the start now, so it does not show for a frame at its old
		// position before the delayed tween begins.
		target.transform.localPosition = start;
		tweener.from = start;
		tweener.to = end;

		// The sprite faces the side it is heading toward, judged by the sign of the end x.
		if (end.x >= 0f)
		{
			_sprite.flip = UIBasicSprite.Flip.Nothing;
		}
		else
		{
			_sprite.flip = UIBasicSprite.Flip.Horizontally;
		}

		if (SingletonMonoBehaviour<CacheManager>.Instance.StageNo == 5)
		{
			// 時計
			if (end.x >= 0)
			{
				_sprite.flip = UIBasicSprite.Flip.Nothing;
			}
			else
			{
				_sprite.flip = UIBasicSprite.Flip.Horizontally;
			}
		}

	}

	//各stepに開始時間を渡して開始
	void SetDelay(GameObject target, float delay)
	{
		// This recurses through all descendants, so each tween under the target gets the same
		// delay and duration and restarts from its beginning.
		foreach (var tweener in target.GetComponents<UITweener>())
		{
			tweener.delay = delay;
			tweener.duration = ANIMATION_TIME;
			tweener.ResetToBeginning();
			tweener.Play();
		}
		foreach (Transform child in target.transform)
		{
			SetDelay(child.gameObject, delay);
		}
	}

	void Update()
	{
		// As tweenFactor goes from 0 to 1, depth goes from 0 to 1000, so the further a decoration
		// has travelled, the more it draws on top of the others.
		_sprite.depth = (int)(_tweenPosition.tweenFactor * 1000f);
	}

	public void UpdateUISprite(int spriteTypeNo, int backNo)
	{
		string spriteName = string.Format("main_back_{0}_fore", spriteTypeNo);

		if (SingletonMonoBehaviour<CacheManager>.Instance.StageNo == 5)
		{
			// On stage 5 a clock sprite that is already set is kept, and the method returns before
			// MakePixelPerfect.
			if (_sprite.spriteName.Contains("main_back_clock_")) return;

			// Random.Range(1, 3) on ints gives 1 or 2. No atlas is loaded on this path, so the
			// sprite keeps its current atlas.
			spriteName = string.Format("main_back_clock_{0}", UnityEngine.Random.Range(1, 3));
		}
		else if (SingletonMonoBehaviour<CacheManager>.Instance.StageNo == 6)
		{
			spriteName = string.Format("main_back_volcano_{0}", UnityEngine.Random.Range(1, 3));
			_sprite.atlas = Resources.Load<UIAtlas>("Atlas/Stage6/Stage6_2");
		}
		else if (spriteTypeNo == 10)
		{
			// 10ステージのみ仕様が変わった。
			spriteName = string.Format("main_back_10_planet_{0}", 1+(backNo%2));
			_sprite.atlas = Resources.Load<UIAtlas>("Atlas/Stage4/Stage4Back");
		}
		else
		{
			_sprite.atlas = Resources.Load<UIAtlas>("Atlas/DynamicBack/DynamicBack");
		}

		_sprite.spriteName = spriteName;
		_sprite.MakePixelPerfect();
	}

	public void Stop()
	{
		// Only the root's and the direct child's tweens are disabled, which leaves each one where
		// it stopped.
		foreach (var tweener in gameObject.GetComponents<UITweener>())
		{
			tweener.enabled = false;
		}
		foreach (var tweener in _childObject.GetComponents<UITweener>())
		{
			tweener.enabled = false;
		}
	}
}
