// Prefab/MapObject/<type> for every MapObjectType: a floor tile is 1x1x1 with its top at y 0 on
// the grid x -2..2 (layer Map); whatever kills the kart is tagged Obstacle (layer Obstacle). Floors
// that wait for the kart's touch on a child's collider carry a kinematic Rigidbody, so that the
// message reaches their root as Unity sends it to the Rigidbody's object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VolumetricLines;
using static Play.Build;

namespace Play
{
    public static partial class GamePrefabs
    {
        static List<Vector3> Grid(int fromX, int toX, int length) =>
            Enumerable.Range(0, length).SelectMany(z => Enumerable.Range(fromX, toX - fromX + 1).Select(x => new Vector3(x, 0, z))).ToList();

        static void RegisterMapObjects()
        {
            Map<Floor>(MapObjectType.Floor, (go, m) => Tile(go, m, Grid(-2, 2, 4)));
            Map<MultipleFloor>(MapObjectType.MultipleFloor, (go, m) => Tile(go, m, Grid(0, 0, 8)));
            Map<ObstacleFloor>(MapObjectType.ObstacleFloor, (go, m) => Tile(go, m, Grid(-2, 2, 4)));
            Map<JumpFloor>(MapObjectType.JumpFloor, (go, m) =>
            {
                Set(m, "_childPostionList", new List<Vector3>());
                Box(go, 1, 1, 1, -0.5f);
                var spring = Child(go, "Spring", 0, 0, 0, mesh: "spring");
                Box(spring, 0.8f, 0.2f, 0.8f, -0.1f);
                Add<TweenPosition>(spring, ("enabled", false));
            });
            Map<SingleFallFloor>(MapObjectType.SingleFallFloor, (go, m) => Tile(go, m, Grid(0, 0, 1), "SingleFallFloor/fall_block_1", kinematic: true));
            Map<MultipleFallFloor>(MapObjectType.MultipleFallFloor, (go, m) => Tile(go, m, Grid(0, 0, 5), "MultipleFallFloor/fall_blocks_1", kinematic: true));
            Map<AutoMoveFloor>(MapObjectType.AutoMoveFloor, (go, m) =>
            {
                Tile(go, m, Grid(0, 0, 1));
                Child(go, "Arrow", 0, 0.05f, 0, TagName.NO_RIDING, "main_arrow");
            });
            Map<SwitchMoveFloor>(MapObjectType.SwitchMoveFloor, (go, m) =>
            {
                Tile(go, m, Grid(0, 0, 1), kinematic: true);
                Box(Child(go, "Switch", 0, 0, 0, TagName.NO_RIDING, "main_switch"), 1, 0.4f, 1, 0.2f, trigger: true);
            });
            Map<SpeedFloor>(MapObjectType.SpeedFloor, (go, m) =>
            {
                Set(m, "_childPostionList", new List<Vector3>());
                MeshOn(go, "SpeedFloor/main_block_boost_1");
                Box(go, 1, 1, 1, -0.5f);
                Child(go, "Arrow", 0, 0.05f, 0, TagName.NO_RIDING, "SpeedArrow/main_arrow_1");
            });
            Map<Snake>(MapObjectType.Snake, (go, m) =>
            {
                Tile(go, m, Grid(0, 0, 3));
                Set(m, "_movePointList", new List<Vector3> { new Vector3(-2, 0, 0), new Vector3(2, 0, 0) });
            });

            foreach (var type in new[] { MapObjectType.Obstacle, MapObjectType.Obstacle2 })
                Map(type, type == MapObjectType.Obstacle ? typeof(Obstacle) : typeof(Obstacle2), go => Child(go, "Marker", 0, 0, 0, TagName.NO_RIDING), LayerNo.OBSTACLE);
            Map<Stump>(MapObjectType.Stump, (go, m) => Solid(go, "main_stump", 0.8f, 0.6f, 0.8f), tag: TagName.OBSTACLE);
            Map<Fence>(MapObjectType.Fence, (go, m) => Solid(go, "main_fence", 2, 0.8f, 0.2f), tag: TagName.OBSTACLE);
            Map<FallingObstacle>(MapObjectType.FallingObstacle, (go, m) =>
            {
                Solid(go, "FallingObstacle/main_enemy_3_1", 0.9f, 1, 0.9f);
                Add<TweenPosition>(go, ("enabled", false));
            }, tag: TagName.OBSTACLE);
            Map<Toge>(MapObjectType.Toge, (go, m) =>
            {
                var spikes = Child(go, "Spikes", 0, -1, 0, TagName.OBSTACLE);
                Solid(spikes, "main_toge", 0.8f, 0.8f, 0.8f);
                Add<TweenPosition>(spikes, ("from", new Vector3(0, -1, 0)), ("to", Vector3.zero), ("ignoreTimeScale", false));
            });
            Map<HoveringObstacle>(MapObjectType.HoveringObstacle, (go, m) =>
            {
                Solid(Child(go, "Base", 0, 0, 0, TagName.OBSTACLE), "HoveringObstacle/Base/main_enemy_4_1", 0.8f, 0.4f, 0.8f);
                var propeller = Child(go, "Propeller", 0, 0.45f, 0, TagName.NO_RIDING, "HoveringObstacle/Propeller/main_enemy_4_2");
                Add<TweenRotation>(propeller, ("to", new Vector3(0, 360, 0)), ("duration", 0.3f), ("style", UITweener.Style.Loop));
            });
            Map<Missile>(MapObjectType.Missile, (go, m) =>
            {
                Box(Child(go, "Body", 0, 0, 0, TagName.OBSTACLE, "Missile/main_enemy_5_1"), 0.4f, 0.4f, 1);
                var shadow = Child(go, "Shadow", 0, -0.45f, 0, mesh: "main_shadow");
                shadow.AddComponent<MeshRenderer>();
                shadow.AddComponent<Shadow>();
            });
            Map<IronBall>(MapObjectType.IronBall, (go, m) =>
            {
                Child(go, "Chain1", 0, 1.4f, 0, mesh: "main_chain");
                Child(go, "Chain2", 0, 2.3f, 0, mesh: "main_chain");
                Add<SphereCollider>(Child(go, "Ball", 0, 0.5f, 0, TagName.OBSTACLE, "main_iron_ball"), ("radius", 0.45f));
            });
            Map<Cannon>(MapObjectType.Cannon, (go, m) => Solid(go, "Cannon/main_cannon_1", 1, 0.2f, 1), LayerNo.MAP);
            Map<TrapBox>(MapObjectType.TrapBox, (go, m) =>
            {
                Solid(Child(go, "Hand", 0, 0, 0, TagName.OBSTACLE), "main_trap_hand", 0.6f, 0.4f, 0.4f);
                Solid(go, "main_trap_box", 0.8f, 0.8f, 0.8f);
            }, tag: TagName.OBSTACLE);
            Map<CrossObstacle>(MapObjectType.CrossObstacle, (go, m) =>
            {
                MeshOn(go, "CrossObstacle/main_enemy_6_1");
                Add<TweenRotation>(go, ("to", new Vector3(0, 360, 0)), ("duration", 2f), ("style", UITweener.Style.Loop), ("ignoreTimeScale", false));
                Box(Child(go, "Bar1", 0, 0, 0, TagName.OBSTACLE), 2.4f, 0.5f, 0.3f, 0.25f);
                Box(Child(go, "Bar2", 0, 0, 0, TagName.OBSTACLE), 0.3f, 0.5f, 2.4f, 0.25f);
            });
            Map<HorizontalHammer>(MapObjectType.HorizontalHammer, (go, m) =>
            {
                Add<TweenRotation>(go, ("enabled", false));
                Box(Child(go, "Hammer", 1.2f, 0, 0, TagName.OBSTACLE, "HorizontalHammer/main_enemy_1_1"), 1.6f, 0.5f, 0.4f, 0.25f);
            });
            Map<VerticalHammer>(MapObjectType.VerticalHammer, (go, m) =>
            {
                Add<TweenRotation>(go, ("enabled", false));
                Child(go, "Base", 0, 0, 0, TagName.NO_RIDING, "VerticalHammer/Base/main_enemy_2_1");
                Box(Child(go, "Hammer", 1.8f, 0, 0, TagName.OBSTACLE, "VerticalHammer/Hammer/main_enemy_2_2"), 2, 0.6f, 0.6f);
            });
            Map<Laser>(MapObjectType.Laser, (go, m) =>
            {
                Child(go, "Left", -0.85f, 0, 0, mesh: "main_laser");
                Child(go, "Right", 0.85f, 0, 0, mesh: "main_laser");
                var beam = Child(go, "Beam", 0, 0.5f, 0, TagName.OBSTACLE);
                beam.AddComponent<VolumetricLineBehavior>();
                beam.AddComponent<BoxCollider>();
            });
            Map<Guillotine>(MapObjectType.Guillotine, (go, m) =>
            {
                Box(Child(go, "Blade", 0, 1.25f, 0, TagName.OBSTACLE, "main_guillotine_a"), 1, 0.5f, 0.2f);
                Child(go, "main_guillotine_b", 0, 0, 0, mesh: "main_guillotine_b");
            });
            Map<Goal>(MapObjectType.Goal, (go, m) =>
            {
                Add<BoxCollider>(go, ("size", new Vector3(5, 2, 0.5f)), ("center", new Vector3(0, 1, 1)), ("isTrigger", true));
                var logo = Child(go, "ClearLogo", 0, 6, 8, mesh: "main_clear_logo");
                Add<TweenPosition>(logo, ("from", new Vector3(0, 6, 8)), ("to", new Vector3(0, 2.5f, 8)), ("duration", 0.5f), ("delay", 0.2f), ("enabled", false));
                Add<Rigidbody>(logo, ("isKinematic", true), ("useGravity", false));
                Box(logo, 2, 1, 0.4f, trigger: true);
                Box(logo, 2, 1, 0.4f);
                logo.AddComponent<God>();
                for (int x = -2; x <= 2; x++)
                {
                    var tip = Child(go, "FlagTip" + (x + 3), x, 0, 0.5f, mesh: "main_flag_tip");
                    Add<Rigidbody>(tip, ("useGravity", false));
                    Box(tip, 0.8f, 0.6f, 0.2f, 0.3f, trigger: true);
                    tip.AddComponent<CheckerFlagTip>();
                }
                for (int i = 1; i <= 2; i++) Child(go, "Particle" + i, i * 4 - 6, 2, 0).AddComponent<ParticleSystem>();
            }, LayerNo.MAP);
        }

        static void Map<T>(MapObjectType type, Action<GameObject, T> build, int layer = LayerNo.OBSTACLE, string tag = null) where T : MapObject =>
            Map(type, typeof(T), go => build(go, go.GetComponent<T>()), typeof(Floor).IsAssignableFrom(typeof(T)) ? LayerNo.MAP : layer, tag);

        static void Map(MapObjectType type, Type component, Action<GameObject> build, int layer, string tag = null) =>
            Prefab("Prefab/MapObject/" + type, () =>
            {
                var go = Obj(type.ToString(), tag: tag);
                go.layer = layer;
                go.AddComponent(component);
                build(go);
                return go;
            });

        // A child on the parent's layer, with a blank mesh (a registered path when it holds a '/').
        static GameObject Child(GameObject parent, string name, float x, float y, float z, string tag = null, string mesh = null)
        {
            var go = Obj(name, parent.transform, x, y, z, tag);
            go.layer = parent.layer;
            if (mesh != null) MeshOn(go, mesh.Contains('/') ? mesh : null, mesh);
            return go;
        }

        // The floor tile (tagged FloorChild) at the root, and where its copies go.
        static void Tile(GameObject go, MapObject floor, List<Vector3> tiles, string mesh = "Floor/main_block_0", bool kinematic = false)
        {
            Box(Child(go, "Tile", 0, 0, 0, TagName.FLOOR_CHILD, mesh), 1, 1, 1, -0.5f);
            Set(floor, "_childPostionList", tiles);
            if (kinematic) Add<Rigidbody>(go, ("isKinematic", true), ("useGravity", false));
        }

        // A mesh and a box standing on the floor.
        static void Solid(GameObject go, string mesh, float sx, float sy, float sz)
        {
            MeshOn(go, mesh.Contains('/') ? mesh : null, mesh);
            Box(go, sx, sy, sz, sy / 2);
        }
    }
}
