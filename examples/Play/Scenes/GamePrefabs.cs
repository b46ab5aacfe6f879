// The Game scene's resources: the Player prefab with its seven bodies, the three effects, the blank
// meshes that the map objects index or load by name, the obstacle blocks, the map object prefabs
// (MapObjectPrefabs) and the stage data Data/Stage1..6 read from Resources/Data/StageN.json.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static partial class GamePrefabs
    {
        public static readonly string[] PlayerParts = { "left_foot", "right_foot", "left_elbow", "left_hand", "right_elbow", "right_hand" };

        public static void Register()
        {
            Prefab("Prefab/MapObject/Player", Player);
            foreach (var name in new[] { "CollisionEffect", "CannonEffect", "JumpEffect" })
                Prefab("Prefab/Effect/" + name, () =>
                {
                    var e = Obj(name);
                    e.AddComponent<ParticleSystem>();
                    Add<DelayDestroy>(e, ("_lifeTime", 1f));
                    return e;
                });
            for (int no = 1; no <= 18; no++)
                foreach (var kind in new[] { "Obstacle1", "Obstacle2" })
                {
                    string name = kind + "_" + no;
                    Prefab("Prefab/Mesh/" + kind + "/" + no, () =>
                    {
                        var block = Obj(name, tag: TagName.OBSTACLE);
                        block.layer = LayerNo.OBSTACLE;
                        MeshOn(block, null, name);
                        Box(block, 0.8f, 1, 0.8f, 0.5f);
                        return block;
                    });
                }
            RegisterMeshes();
            RegisterMapObjects();
            for (int no = 1; no <= 6; no++)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "Stage" + no + ".json");
                EngineHost.RegisterResource("Data/Stage" + no, () =>
                {
                    var data = ScriptableObject.CreateInstance<StageData>();
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), data);
                    return data;
                });
            }
        }

        static void Prefab(string path, Func<GameObject> build) => EngineHost.RegisterResource(path, build);

        // Blank meshes under the folders and names that the map objects and the player look up.
        static void RegisterMeshes()
        {
            static string[] N(string format, params int[] nos) => nos.Select(n => string.Format(format, n)).ToArray();
            var r = Enumerable.Range(1, 18).ToArray();
            Meshes("Floor", N("main_block_{0}", Enumerable.Range(0, 17).ToArray()));
            Meshes("SingleFallFloor", N("fall_block_{0}", 1, 2, 3, 4));
            Meshes("MultipleFallFloor", N("fall_blocks_{0}", 1, 2, 3, 4));
            Meshes("SpeedArrow", N("main_arrow_{0}", 1, 2, 3));
            Meshes("SpeedFloor", N("main_block_boost_{0}", 1, 2, 3));
            Meshes("ObstacleFloor", "main_block_boost_1");
            Meshes("FallingObstacle", N("main_enemy_3_{0}", r));
            Meshes("HoveringObstacle/Propeller", N("main_enemy_4_{0}", 2, 4, 6).Concat(N("main_enemy_4_{0}_a", 10, 11, 12)).ToArray());
            Meshes("HoveringObstacle/Base", N("main_enemy_4_{0}", 1, 3, 5).Concat(N("main_enemy_4_{0}_b", 10, 11, 12)).ToArray());
            Meshes("Missile", N("main_enemy_5_{0}", Enumerable.Range(1, 10).ToArray()));
            Meshes("CrossObstacle", N("main_enemy_6_{0}", r));
            Meshes("Cannon", N("main_cannon_{0}", r).Append("main_cannon").ToArray());
            Meshes("HorizontalHammer", N("main_enemy_1_{0}", r));
            Meshes("VerticalHammer/Hammer", N("main_enemy_2_{0}", 2, 4, 6).Concat(N("main_enemy_2_{0}_a", 10, 11, 12)).ToArray());
            Meshes("VerticalHammer/Base", N("main_enemy_2_{0}", 1, 5).Concat(N("main_enemy_2_{0}_b", 10, 11, 12)).ToArray());
            foreach (var stage in new[] { "5", "6" })
            {
                Meshes("FallingObstacle/" + stage, "main_enemy_3");
                Meshes("HoveringObstacle/" + stage, "main_enemy_4_1", "main_enemy_4_2");
                Meshes("Missile/" + stage, "main_enemy_5");
                Meshes("CrossObstacle/" + stage, "main_enemy_6");
                Meshes("HorizontalHammer/" + stage, "main_enemy_1");
                Meshes("VerticalHammer/" + stage, "main_enemy_2_1", "main_enemy_2_2");
                Meshes("Laser/" + stage, "main_laser");
            }
            Meshes("Guillotine/5", "main_guillotine_a", "main_guillotine_b");
            Meshes("Guillotine/6", "main_guillotin_a", "main_guillotin_b");
            Meshes("Cannon/6", "main_cannon_14");
            foreach (var look in new[] { "Space", "Clock", "Magma" }) Meshes("Player/" + look, PlayerParts);
        }

        static void Meshes(string folder, params string[] names)
        {
            foreach (var name in names) EngineHost.RegisterResource("Prefab/Mesh/" + folder + "/" + name, () => new UnityEngine.Mesh());
        }

        // The kart: Player, a Rigidbody without gravity and a box collider on the root; the ending
        // camera's pivot; one child per body, each with the named parts (elbows hold the hands).
        static GameObject Player()
        {
            var player = Obj("Player");
            var endingCamera = Obj("EndingCamera", player.transform);
            Add<Rigidbody>(player, ("useGravity", false));
            Box(player, 0.6f, 0.5f, 0.9f, 0.25f);

            Body<RunBody>(player);
            var jump = Body<JumpBody>(player, false);
            var forward = Add<TweenRotation>(jump, ("enabled", false));
            var reverse = Add<TweenRotation>(jump, ("enabled", false));
            Add<JumpBody>(jump, ("_tweenForwardRotation", forward), ("_tweenReverseRotation", reverse));
            var opening = Body<OpeningFallBody>(player, false);
            Add<TweenPosition>(opening, ("from", new Vector3(0, 6, 0)), ("duration", 0.6f));
            Add<TweenScale>(opening, ("from", Vector3.one * 0.3f), ("duration", 0.6f));
            Add<OpeningFallBody>(opening);
            Add<Rigidbody>(Body<CollisionDeathBody>(player));
            Body<FallDeathBody>(player);
            Body<FlyBody>(player);
            Body<EndingBody>(player);

            Add<Player>(player, ("endingCamera", endingCamera));
            return player;
        }

        static GameObject Body<T>(GameObject player, bool addBody = true) where T : PlayerBody
        {
            var body = Obj(typeof(T).Name, player.transform);
            MeshOn(body, null, "kart");
            Transform elbow = null;
            foreach (var part in PlayerParts)
            {
                var go = Obj(part, part.EndsWith("hand") ? elbow : body.transform);
                MeshOn(go, null, part);
                if (part.EndsWith("elbow")) elbow = go.transform;
            }
            if (addBody) body.AddComponent<T>();
            return body;
        }

        // A MeshFilter with the blank mesh registered at Prefab/Mesh/path, or a new one named name.
        internal static MeshFilter MeshOn(GameObject go, string path, string name = null)
        {
            var filter = go.AddComponent<MeshFilter>();
            filter.sharedMesh = path != null ? Resources.Load<Mesh>("Prefab/Mesh/" + path) : new Mesh { name = name };
            return filter;
        }

        internal static BoxCollider Box(GameObject go, float sx, float sy, float sz, float cy = 0, float cx = 0, bool trigger = false) =>
            Add<BoxCollider>(go, ("size", new Vector3(sx, sy, sz)), ("center", new Vector3(cx, cy, 0)), ("isTrigger", trigger));
    }
}
