/*
 * Loads the current stage's data and creates the object pool, so Init must run before any other
 * member is used. Each frame, LateUpdate spawns map objects from the pool once they come within 30
 * units ahead of the player, then moves to the next area when the player passes its switch point.
 * Progress is the player's distance from spawn as a fraction of the spawn-to-goal length. A best
 * line marks the saved high score on the track.
 */
using UnityEngine;

public class MapManager : SingletonMonoBehaviour<MapManager>
{
	[SerializeField]
	private GameObject _bestLine;
	
    private StageData _stageData;
    public StageData StageData { get { return _stageData; } }

    private MapObjectPool _objectPool;
    public MapObjectPool ObjectPool { get { return _objectPool; } }

    private int _areaNo;
    public int AreaNo
    {
        get 
        {
            // For stage numbers 5 and 6, area 2 is reported as area 0.
            if(SingletonMonoBehaviour<CacheManager>.Instance.StageNo == 5 || SingletonMonoBehaviour<CacheManager>.Instance.StageNo == 6)
            {
                if(_areaNo == 2)
                {
                    return 0;
                }
            }
            
            return _areaNo; 
        }
    }

    void Awake()
    {
        if (this != SingletonMonoBehaviour<MapManager>.Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

	public void Init()
	{
        _objectPool = gameObject.AddComponent<MapObjectPool>();

        string levelName = Application.loadedLevelName;
        if(levelName.Contains("Stage"))
        {
            // A scene named "Stage<number>" gets its stage number from the name, and its
            // MapInfo-tagged object is destroyed at once.
            DestroyImmediate(GameObject.FindGameObjectWithTag("MapInfo"));

            // Example: "Stage12" gives the substring "12", so the stage number is 12; int.Parse
            // throws if the rest of the name is not a number.
            SingletonMonoBehaviour<CacheManager>.Instance.StageNo = int.Parse(levelName.Substring("Stage".Length, levelName.Length - "Stage".Length));
        }
		
        string path = "Data/Stage" + SingletonMonoBehaviour<CacheManager>.Instance.StageNo;
        // The loaded asset is copied, so the RemoveAt calls in CreateMapIfNeeded empty the copy,
        // not the stored asset.
        _stageData = Instantiate(Resources.Load(path)) as StageData;
		
        _objectPool.Prepare(_stageData.ContainMapObjectList);

		float highScore = SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(SingletonMonoBehaviour<CacheManager>.Instance.StageNo);
		float terrain = _stageData.GoalPoint.z - _stageData.SpwanPoint.z;
		// The best line's z is the high-score fraction times the track length; a length of 500 and
		// a score of 0.4 gives z 200.
		_bestLine.transform.setPositionZ(terrain * highScore);
		_bestLine.transform.position = new Vector3(_bestLine.transform.position.x, 0.25f , _bestLine.transform.position.z);
		// With no saved score (0 or less) the line stays hidden.
		_bestLine.SetActive(highScore > 0);
	}
	
    public void CreateMapIfNeeded()
    {
        Player player = SingletonMonoBehaviour<PlayerController>.Instance.Player;
        if(player == null) return;

        // The index moves on only when nothing is removed, because RemoveAt shifts the next entry
        // into slot i.
        for (int i = 0; i < _stageData.ObjectDataList.Count; )
        {
            if (CreateMapObjectIfNeeded(_stageData.ObjectDataList[i], player))
            {
                _stageData.ObjectDataList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    private bool CreateMapObjectIfNeeded(StageData.ObjectData objectData, Player player)
    {
        // Objects more than 30 units ahead stay in the list. Example: an object at z 50 with the
        // player at 15 is 35 ahead and waits.
        if (objectData.Position.z - player.transform.position.z > 30) return false;
		
        _objectPool.Get(objectData);

        return true;
    }

    private void CheckSwitchArea()
    {
        // Once the last switch point is passed, the area number stops changing.
        if (_areaNo >= _stageData.SwitchAreaPointList.Count) return;
        if (SingletonMonoBehaviour<PlayerController>.Instance.Player == null) return;
        // At most one area switch happens per frame, even if the player is past several points.
        if (_stageData.SwitchAreaPointList[_areaNo] > SingletonMonoBehaviour<PlayerController>.Instance.Player.transform.position.z) return;
		
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Change");
		
        _areaNo++;
        _objectPool.UpdateMapObject();
        
        // UIに反映させる.
        SingletonMonoBehaviour<BackgroundManager>.Instance.UpdateUISprite();
    }


    void LateUpdate()
    {
        CreateMapIfNeeded();
        CheckSwitchArea();
    }

    public float GetDistancePer()
    {
        float terrain = _stageData.GoalPoint.z - _stageData.SpwanPoint.z;
        float distance = SingletonMonoBehaviour<PlayerController>.Instance.Player.gameObject.transform.position.z - _stageData.SpwanPoint.z;

        // Example: spawn at 0, goal at 200 and the player at 50 gives 0.25. A player behind the
        // spawn gives 0, and one past the goal gives 1.
        return Mathf.Clamp(distance / terrain, 0, 1);
    }
}
