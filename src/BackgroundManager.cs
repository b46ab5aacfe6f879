/*
 * Drives the game background. Init builds ten DynamicBack copies from a template under the ground
 * sprite, scatters the initial decorations by stage, then calls UpdateUISprite. UpdateUISprite
 * picks the atlas and sprite names for the current stage and area. ShowDynamicBack and
 * StopAnimation act on the list Init creates, so Init must run first. When the ground sprite
 * changes, a ground tween group plays and the DynamicBack sprite swap waits until halfway through
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundManager : SingletonMonoBehaviour<BackgroundManager> {
	
	[SerializeField]
	private UISprite _staticBack, _cloud1, _cloud2,_bigCloud,_ground,_star,_fog;
	
	[SerializeField]
	private GameObject _dynamicBackOrizinal;
	private List<DynamicBack> _dynamicBackList;
	private GameObject _dynamicBackParent;
	private const int DYNAMIC_BACK_NUM = 10;

	[SerializeField]
	private GameObject _initialDynamicBacks;

	public TweenPosition InitialDynamicBackTween
	{
		get {
			return _initialDynamicBacks.GetComponent<TweenPosition> ();
		}
	}

	void Awake() {
		if (this != Instance) {
			Destroy(this.gameObject);
			return ;
		}

		InitialDynamicBackTween.enabled = false;
	}
	
	//背景に使用。
	public void Init() {
		_dynamicBackOrizinal.SetActive(true);

		//ここでインスタンス生成
		_dynamicBackParent = new GameObject("DynamicBackParent");
		_dynamicBackParent.transform.SetParent(_ground.transform,false);
		_dynamicBackParent.transform.localPosition = Vector3.zero;
		_dynamicBackParent.transform.localScale = Vector3.one;

		//BIGCLOUD暫定処理
		if(CacheManager.Instance.StageNo == 6)
		{
			_bigCloud.gameObject.SetActive(true);
		}
		else
		{
			_bigCloud.gameObject.SetActive(false);
		}

		//DynamicBack生成
		_dynamicBackList = new List<DynamicBack>();
		for (int i=0;i < DYNAMIC_BACK_NUM; i++) {
			bool isTop;
			// Indices 0 to 4 are initialised with isTop true and 5 to 9 with false, while i % 5
			// gives each one a spacing value from 0 to 4 within its half.
			if (i < 5) {
				isTop = true;
			} else {
				isTop = false;
			}
			
			float space = i % 5;
			GameObject dynamicBackObj = GameObject.Instantiate(_dynamicBackOrizinal) as GameObject;
			dynamicBackObj.transform.SetParent(_dynamicBackParent.transform,false);
			dynamicBackObj.GetComponent<DynamicBack>().Init( isTop, space );
			// The copies stay inactive until ShowDynamicBack.
			dynamicBackObj.SetActive(false);
			_dynamicBackList.Add( dynamicBackObj.GetComponent<DynamicBack>() );
		}
		
		UpdateUISprite();
		
		//暫定処理　２枚目の雲
		_cloud1.gameObject.SetActive(false);
		_cloud2.gameObject.SetActive(false);

		foreach ( Transform t in _initialDynamicBacks.transform )
		{
			t.GetComponent<UISprite> ().MakePixelPerfect ();
			// Random.Range with ints excludes the upper bound, so depths fall in 100 to 119.
			t.GetComponent<UISprite>().depth = Random.Range( 100, 120 );

			if(CacheManager.Instance.StageNo == 4){
				t.transform.addLocalPosition (Random.Range( -50, 50), Random.Range( -100 , 600 ), 0f);
			}
			else if(CacheManager.Instance.StageNo == 5){
				t.transform.addLocalPosition (Random.Range( -50, 50), Random.Range( 200 , 500 ), 0f);
				if( t.transform.localPosition.x >= 0 )
				{
					// In stage 5, decorations landing on the right keep their orientation and
					// those on the left are mirrored.
					t.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
				}else{
					t.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
				}
			}
			else if(CacheManager.Instance.StageNo == 6){
				t.transform.addLocalPosition (Random.Range( -100, 100), Random.Range( 100 , 150 ), 0f);
			}
			else{
				t.transform.addLocalPosition (Random.Range( -50, 50), Random.Range( -100 , 100 ), 0f);
			}

			var scale = Random.Range ( 0.5f, 1.0f );
			t.localScale = new Vector3 ( scale, scale, scale );
		}

		// The template is not needed once the ten copies exist.
		Destroy( _dynamicBackOrizinal );
	}
	
	//初期化のときのみ
	public void ShowDynamicBack() {
		foreach (DynamicBack dynamic in _dynamicBackList) {
			dynamic.gameObject.SetActive(true);
		}
		_cloud1.gameObject.SetActive(true);
		_cloud2.gameObject.SetActive(true);
	}
	
	//どんなときでもok
	public void StopAnimation() {
		foreach (DynamicBack dynamic in _dynamicBackList) {
			dynamic.Stop();
		}
	}
	
	//areaNoが変わった時に呼ばれます
	public void UpdateUISprite() {
		int areaMax = 3;
		// With three areas per stage, stage 2 area 1 gives 1 + 3 + 1 = 5, and then atlasNo = 1 + 4
		// / 3 = 2.
		int spriteTypeNo = 1 + ((CacheManager.Instance.StageNo  - 1) * areaMax) +
			MapManager.Instance.AreaNo;

		int atlasNo = 1 + ( spriteTypeNo - 1 ) / areaMax;

		//使用するアトラスを切り替え
		string path = "Atlas/StaticBack/StaticBack" + atlasNo;
		_staticBack.atlas = Resources.Load<UIAtlas>(path);

		// 次の背景を使用する
		_staticBack.spriteName = "main_back_" + spriteTypeNo ;
		_fog.spriteName = "main_back_" + spriteTypeNo + "_fog" ;

		string cloud = string.Format ( "main_back_{0}_cloud", spriteTypeNo );
		_cloud1.spriteName = cloud;
		_cloud2.spriteName = cloud;

		string groundName = string.Format ( "main_back_{0}_ground", spriteTypeNo );

		// Both checks use the ground's current atlas, which is not switched here, and the old
		// sprite name is read before it is overwritten.
		bool beforeSpriteExists = _ground.atlas.GetSprite(_ground.spriteName ) != null;
		bool nextSpriteExists = _ground.atlas.GetSprite( groundName ) != null;

		_ground.spriteName = groundName;
		_ground.atlas.GetSprite(_ground.spriteName );

		var delayTime = 0f;

		if ( nextSpriteExists )
		{
			foreach ( var tween in _ground.GetComponents<TweenPosition> () )
			{
				// Group 0 tweens play when a ground sprite was already showing and the other
				// tweens play when none was; only the first case sets a delay, of half the tween
				// duration.
				if ( beforeSpriteExists == ( tween.tweenGroup == 0 ) )
				{
					tween.ResetToBeginning ();
					tween.Play ();

					if ( beforeSpriteExists )
					{
						delayTime = tween.duration * 0.5f;
					}
				}
			}
		}

		var backgroundObjectY = 0f;
		// Compares the sprite number with DYNAMIC_BACK_NUM, which is ten, so only sprite type 10
		// gets the 400 offset, and this check takes precedence over the stage 5 and 6 cases.
		if ( spriteTypeNo == DYNAMIC_BACK_NUM )
		{
			backgroundObjectY = 400f;
		}
		else if(CacheManager.Instance.StageNo == 5)
		{
			backgroundObjectY = 250f;
		}
		else if(CacheManager.Instance.StageNo == 6)
		{
			backgroundObjectY = 250f;
		}

		_dynamicBackParent.transform.setLocalPositionY( backgroundObjectY );

		System.Action changeUISprite = () =>
		{
			//DynamicBack
			for (int i=0;i < _dynamicBackList.Count; i++) {
				_dynamicBackList[i].UpdateUISprite( spriteTypeNo, i );
			}
		};

		// The DynamicBack sprites change after delayTime, so on a ground swap they update midway
		// through the tween.
		StartCoroutine( this.DelayMethod ( delayTime, changeUISprite ) );

		string starName = string.Format ( "main_back_{0}_star", spriteTypeNo );

		if ( CacheManager.Instance.StageNo == 5)
		{
			// Stage 5 uses one star sprite for every area, while stage 6 keeps the numbered name
			// but loads it from its own atlas.
			starName = "main_back_13_star";
		}

		// 暫定。星の色を変更
		else if(CacheManager.Instance.StageNo == 6)
		{
			_star.atlas = Resources.Load<UIAtlas>( "Atlas/Stage6/Stage6_1");
		}

		_star.spriteName = starName;

		_bigCloud.spriteName = string.Format ( "main_back_{0}_cloud", spriteTypeNo );
	}
}
