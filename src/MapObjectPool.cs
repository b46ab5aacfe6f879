/*
 * Pool of map object instances, grouped by type. Prepare creates one inactive object for each type
 * name listed. Get reuses a pooled object or creates a new one, activates it, calls Init and
 * records it as placed. Release calls the object's Release, deactivates it and returns it to its
 * type's list. The placed list lets UpdateMapObject and StopAllTween reach every object currently
 * in use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MapObjectPool : MonoBehaviour
{
  /// <summary>
  /// Awake creates a list for every MapObjectType value, so a lookup by any type finds a key even
  /// before anything is pooled.
  /// </summary>
  private Dictionary<MapObjectType, List<GameObject>> _pool;

  // 配置されているオブジェクトをUpdateMapObjするのに必要
  private List<GameObject> _placedObjectList = new List<GameObject>();

  #region 初期化
  private void Awake()
  {
    _pool = new Dictionary<MapObjectType, List<GameObject>>();
    foreach (MapObjectType type in System.Enum.GetValues(typeof(MapObjectType)))
    {
      _pool[type] = new List<GameObject>();
    }
  }

  public void Prepare(List<string> containMapObjectList)
  {
    foreach (string typeString in containMapObjectList)
    {
      MapObjectType type = typeString.KeyToType<MapObjectType>();
      // A type named twice in the list gets two pre-made objects.
      _pool[type].Add(CreateNewObject(type));
    }
  }

  private GameObject CreateNewObject(MapObjectType mapObjectType)
  {
    string prefabPath = "Prefab/MapObject/" + mapObjectType.ToString();
    GameObject newObject = Instantiate(Resources.Load(prefabPath)) as GameObject;
    // Naming the object after its type is how Release finds the right pool list, so renaming an
    // instance breaks its return to the pool.
    newObject.name = mapObjectType.ToString();
    newObject.SetActive(false);
    return newObject;
  }

  public GameObject Get(StageData.ObjectData objectData)
  {
    GameObject getObject = null;
    List<GameObject> objectList = _pool[objectData.ObjectType];

    // 最初から作ってあったら、それを使う。
    if (objectList.Count > 0)
    {
      getObject = objectList[0];
      objectList.Remove(getObject);
    }
    // 足りなかったら作成。
    else
    {
      getObject = CreateNewObject(objectData.ObjectType);
    }

    // The object is activated before Init so Init runs on a live object.
    getObject.SetActive(true);
    getObject.GetComponent<MapObject>().Init(objectData);
    _placedObjectList.Add(getObject);
    return getObject;
  }

  // 開放
  public void Release(GameObject releaseObject)
  {
    releaseObject.GetComponent<MapObject>().Release();
    releaseObject.SetActive(false);
    if (_placedObjectList.Contains(releaseObject))
    {
      _placedObjectList.Remove(releaseObject);
    }
    // The type is parsed back from the object's name, which CreateNewObject set to the type name.
    _pool[releaseObject.name.KeyToType<MapObjectType>()].Add(releaseObject);
  }

  public void UpdateMapObject()
  {
    foreach (GameObject mapObject in _placedObjectList)
    {
      // This refreshes the form of each object currently out of the pool to match the current
      // stage.
      mapObject.GetComponent<MapObject>().UpdateForm();
    }
  }

  public void StopAllTween()
  {
    foreach (GameObject mapObject in _placedObjectList)
    {
      foreach (UITweener tween in mapObject.GetComponentsInChildren<UITweener>())
      {
        // This only disables tweens on placed objects; objects sitting in the pool are left
        // untouched.
        tween.enabled = false;
      }
    }
  }
  #endregion
}
