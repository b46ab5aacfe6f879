// The common object: made in Title and kept across scenes (DontDestroyOnLoad) with the managers
// that every scene looks up; CommonManager first, so that it removes a copy built by a later Title.
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static class CommonObject
    {
        public static GameObject Build()
        {
            var go = Obj("CommonManager", tag: TagName.COMMON_MANAGER);
            Add<CommonManager>(go);
            Add<SceneManager>(go);
            Add<FadeTransition>(go);
            Add<BGMManager>(go);
            Add<SEManager>(go);
            Add<CacheManager>(go);
            Add<GameDataManager>(go);
            Add<SettingDataManager>(go);
            Add<CommonNativeManager>(go);
            Add<AdManager>(go);
            Add<RankingManager>(go);
            Add<ShareManager>(go);
            Add<PurchaseManager>(go);
            Add<CommonUIManager>(go);
            return go;
        }
    }
}
