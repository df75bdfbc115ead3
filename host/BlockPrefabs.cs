/*
 * Builds, in code, the inactive template objects that a BlockPool clones, and stores them in the
 * pool. Each builder starts from Root, which deactivates the object before adding the block's
 * script, and then adds children by name: Child makes an empty holder, and Part makes a holder
 * with a layer and a Collider2D sized in the parent's units. Fill gathers every builder's result
 * into PoolBlockItem entries and also sets the ghost and flag templates and the batch sizes. The
 * order of children matters wherever a script reads a child by index, so each builder adds its
 * children in the order those reads need.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The block pool's prefabs, with blank art: every pooled block type (named as GameStory names
    /// it), the flag and the black ghost, each with the children, components and inspector values
    /// its own code looks up. A Main collider is 0.01 in its own units, so a Main scale of 100 makes
    /// one unit; solid parts are on layer 8 (a side hit kills), deadly ones on layer 10.
    /// </summary>
    public static class BlockPrefabs
    {
        /// <summary>
        /// Px is the default collider side, 0.01 local units, so a Main collider's edges sit at
        /// ±0.005. Sub-part offsets are written as fractions of Px; for example, Px * 0.55 puts a
        /// part's centre 0.0005 above Main's top edge.
        /// </summary>
        const float Px = 0.01f;
        /// <summary>
        /// Part copies one of these two layer constants onto a child; parts that are neither solid
        /// nor deadly use layer 0.
        /// </summary>
        const int Solid = GameController.LAYER_BLOCK, Dead = GameController.LAYER_DEAD;

        /// <summary>
        /// Replaces the pool's prefab list and template fields outright, so whatever they held
        /// before is dropped.
        /// </summary>
        public static void Fill(BlockPool pool)
        {
            // There is one entry per pooled type. Simple covers types whose code reads a single
            // collider child. Its layer is overridden to Dead for DisturbingDiamond and Lava, and
            // to 0 for both speed arrows. WithRootAnimator puts an Animator on the root itself.
            var prefabs = new List<GameObject>
            {
                Block(), BlockAngle(), Back(), Bank(), BasicBlock(), Simple<BigBlock>("BigBlock"), BlackBlock(),
                Simple<BlockPine>("BlockPine", "Log"), BlockWater(), Simple<ClimbBlock>("ClimbBlock"), ColoredBlock(),
                Column(), Conveyor(), DeathBlock(), Simple<Digger>("Digger"), Simple<DisturbingDiamond>("DisturbingDiamond", "Main", Dead),
                Dome(), Simple<DoorPit>("DoorPit"), ElevatorBlock(), Simple<EmptyFlying>("EmptyFlying"),
                Simple<Esse>("Esse"), Feather(), Simple<FlyingCube>("FlyingCube"), FlyingFace(),
                WithRootAnimator(Simple<FlyingIceCube>("FlyingIceCube")), Simple<FlyingSaucer>("FlyingSaucer"),
                FlyingSquare(), Simple<FlyingWhite>("FlyingWhite"), GlowingBall(), Grid(), HalfPipe(), House1(),
                Simple<JumpBlock>("JumpBlock"), Simple<Lava>("Lava", "Main", Dead), LightBeams(), LightCube(),
                Simple<LightPalmsBlock>("LightPalmsBlock"), LightSpark(), MountainBlock(), MovingBlock(), MovingWall(),
                MultiBlock(), Simple<Passage>("Passage"), PiramydBlock(), RedBlock(), RedDown(), Roger(), RotationDoor(),
                RuffGround(), SawBlock(), WithRootAnimator(Simple<ShiftSquare>("ShiftSquare")), Slope(),
                WithRootAnimator(Simple<SpeedArrow>("SpeedArrow", "Main", 0)), WithRootAnimator(Simple<SpeedArrowUP>("SpeedArrowUP", "Main", 0)),
                SqueezBlock(), Simple<WallBlock>("WallBlock"), WallBlock3(), WhiteBlock(),
            };

            // Items keep the list's order, and every type asks for 2 copies.
            var items = new PoolBlockItem[prefabs.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = new PoolBlockItem { blockPrefab = prefabs[i], qty = 2 };
            pool.blockPrefabs = items;
            pool.ghostPrefab = BlackGhost();
            pool.flagPrefab = FlagPrefab();
            // everything is made in a few frames: all blocks in the first, then a ghost or flag a frame
            pool.qtyGhost = 2;
            pool.qtyFlag = 2;
            // The list holds 58 types, so 2 copies each gives 116 blocks, which fits inside one
            // batch of 200. With min, max and current batch sizes all equal, there is no range for
            // the batch size to move in.
            pool.batchLoad = 200;
            pool.minBatchLoad = 200;
            pool.maxBatchLoad = 200;
        }

        // ---- helpers ----

        static GameObject Root<T>(string name) where T : Component
        {
            var p = Engine.Prefab(name);
            p.SetActive(false); // as in the pool: a clone wakes when it is first taken out, in the game scene
            p.AddComponent<T>();
            return p;
        }

        /// <summary>
        /// The child has no components, sits at a local offset with z 0, and keeps its default
        /// scale; scripts find it by its name.
        /// </summary>
        static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
        {
            var c = new GameObject(name);
            c.transform.SetParent(parent.transform);
            c.transform.localPosition = new Vector3(x, y, 0f);
            return c;
        }

        // A child with a collider of w x h in the parent's units.
        static GameObject Part(GameObject parent, string name, int layer, float w = Px, float h = Px, float x = 0f, float y = 0f, bool trigger = false)
        {
            var c = Child(parent, name, x, y);
            c.layer = layer;
            var col = c.AddComponent<Collider2D>();
            // The size is in the child's own space, which equals the parent's space because Child
            // leaves the local scale at 1. FlyingFace's head is the exception, since it is
            // rescaled after Part returns.
            col.size = new Vector2(w, h);
            col.isTrigger = trigger;
            return c;
        }

        /// <summary>
        /// Returns the new component, so a builder can add it and set a field in one expression, as
        /// in With&lt;Rigidbody2D&gt;(p).isKinematic.
        /// </summary>
        static T With<T>(GameObject go) where T : Component => go.AddComponent<T>();

        /// <summary>
        /// Returns the same object, so it can wrap a Root or Simple call inline in Fill's list.
        /// </summary>
        static GameObject WithRootAnimator(GameObject p)
        {
            p.AddComponent<Animator>();
            return p;
        }

        // A block whose code only looks up one collider child (a floating one is sized by SetScale).
        static GameObject Simple<T>(string name, string main = "Main", int layer = Solid) where T : Component
        {
            var p = Root<T>(name);
            // With Part's defaults the collider is Px by Px, centred on the root, and not a
            // trigger.
            Part(p, main, layer);
            return p;
        }

        /// <summary>
        /// An empty child holding only a ParticleSystem; the system is returned so a builder can
        /// store it in a script field, as BlockWater and LightCube do.
        /// </summary>
        static ParticleSystem Particles(GameObject parent, string name) => With<ParticleSystem>(Child(parent, name));

        // ---- blocks ----

        static GameObject Block()
        {
            var p = Root<Block>("Block");
            var main = Part(p, "Main", Solid); // child 0: BlackGhost reads root.GetChild(0)
            With<Animator>(main);
            With<SpriteRenderer>(main);
            // Drawings, WindowBlock with its Glow, and Canvas are all added after Main, which
            // keeps Main at index 0.
            Child(p, "Drawings");
            var window = Child(p, "WindowBlock");
            var glow = Child(window, "Glow");
            With<Animator>(glow);
            With<WindowGlow>(glow);
            Child(p, "Canvas");
            return p;
        }

        static GameObject BlockAngle()
        {
            var p = Root<BlockAngle>("BlockAngle");
            // Set on the script before any child exists; it is a fully opaque colour.
            p.GetComponent<BlockAngle>().TouchedColor = new Color(1f, 0.85f, 0.2f, 1f);
            var main = Part(p, "Main", Solid);
            // The collider is a quarter of Main's height, 0.0025, centred at 0.006. It spans
            // 0.00475 to 0.00725, so it overlaps Main's top edge at 0.005 by 0.00025.
            var angle = Part(main, "Angle", Solid, Px, Px / 4f, 0f, Px * 0.6f); // child 0, on top of Main
            With<SpriteRenderer>(angle);
            return p;
        }

        static GameObject Back()
        {
            var p = Root<Back>("Back");
            var main = Part(p, "Main", 0, trigger: true); // caught, not bounced on
            With<Animator>(main);
            With<BackTouch>(main);
            // The particles hang off the root, not off the trigger child.
            Particles(p, "ExplosionParticles");
            return p;
        }

        static GameObject Bank()
        {
            var p = Root<Bank>("Bank");
            Part(p, "Main", Solid);
            // Unlike the plain Drawings holders of Block and BasicBlock, this one carries an
            // Animator.
            With<Animator>(Child(p, "Drawings"));
            return p;
        }

        static GameObject BasicBlock()
        {
            var p = Root<BasicBlock>("BasicBlock");
            var main = Part(p, "Main", Solid);
            With<SpriteRenderer>(main);
            Child(main, "TriangleGrass");
            Child(p, "Drawings");
            Child(p, "Canvas");
            return p;
        }

        static GameObject BlackBlock()
        {
            // The whole block animates from the root, and its one collider child is named "block"
            // in lowercase.
            var p = WithRootAnimator(Root<BlackBlock>("BlackBlock"));
            Part(p, "block", Solid);
            return p;
        }

        static GameObject BlockWater()
        {
            var p = Root<BlockWater>("BlockWater");
            // Water is a layer-0 trigger and WaterFloor is a solid collider. Both are centred on
            // the root at Px size, so they overlap exactly, and each carries its own script.
            With<BlockWater_Water>(Part(p, "Water", 0, trigger: true));
            With<BlockWater_Floor>(Part(p, "WaterFloor", Solid));
            // Assigned directly to the script's field rather than left for the script to look up.
            p.GetComponent<BlockWater>().WaterPS = Particles(p, "WaterParticles");
            return p;
        }

        static GameObject ColoredBlock()
        {
            var p = Root<ColoredBlock>("ColoredBlock");
            var c = p.GetComponent<ColoredBlock>();
            // Four entries, each holding a base colour and two drawing colours in the order Colors
            // takes them, all with alpha 1.
            c.BlockColors = new[]
            {
                Colors(new Color(0.2f, 0.6f, 1f, 1f), new Color(0.1f, 0.3f, 0.6f, 1f), new Color(1f, 1f, 1f, 1f)),
                Colors(new Color(1f, 0.4f, 0.4f, 1f), new Color(0.6f, 0.1f, 0.1f, 1f), new Color(1f, 0.9f, 0.8f, 1f)),
                Colors(new Color(0.4f, 0.9f, 0.4f, 1f), new Color(0.1f, 0.5f, 0.1f, 1f), new Color(0.9f, 1f, 0.9f, 1f)),
                Colors(new Color(1f, 0.8f, 0.2f, 1f), new Color(0.6f, 0.4f, 0f, 1f), new Color(1f, 1f, 0.8f, 1f)),
            };
            var main = Part(p, "Main", Solid);
            With<SpriteRenderer>(main);
            With<Animator>(main);
            // Makes Drawing1 to Drawing4, counting from 1, each with a SpriteRenderer.
            for (int i = 1; i <= 4; i++) With<SpriteRenderer>(Child(main, "Drawing" + i));
            // Each side builds a three-level chain, LeftEye/inLeft/UnderLeft and
            // RightEye/inRight/UnderRight, with a SpriteRenderer at every level.
            foreach (var side in new[] { "Left", "Right" })
            {
                var eye = Child(main, side + "Eye");
                With<SpriteRenderer>(eye);
                var inner = Child(eye, "in" + side);
                With<SpriteRenderer>(inner);
                With<SpriteRenderer>(Child(inner, "Under" + side));
            }
            // Theeth1 to Theeth3 are direct children of Main, after the eyes.
            for (int i = 1; i <= 3; i++) With<SpriteRenderer>(Child(main, "Theeth" + i));
            return p;
        }

        /// <summary>
        /// Maps the three arguments, in order, to the base colour and the first and second drawing
        /// colours.
        /// </summary>
        static BlockColor Colors(Color b, Color d1, Color d2) =>
            new BlockColor { BlockColorBase = b, BlockDrawing1 = d1, BlockDrawing2 = d2 };

        static GameObject Column()
        {
            var p = WithRootAnimator(Root<Column>("Column"));
            var main = Part(p, "Main", Solid);
            // The switch is Px/5 tall, 0.002, and centred at 0.004. It spans 0.003 to 0.005,
            // ending flush with Main's top edge.
            Part(main, "Column", Solid, Px, Px / 5f, 0f, Px * 0.4f); // the light switch on top
            Child(p, "Drawings");
            return p;
        }

        static GameObject Conveyor()
        {
            var p = Root<Conveyor>("Conveyor");
            var main = Part(p, "Main", Solid);
            // the teeth: harmless and white until the story is done, then black and deadly
            With<SpriteRenderer>(Part(main, "Top (3)", Dead, Px / 3f, Px / 10f, 0f, Px * 0.55f));
            return p;
        }

        static GameObject DeathBlock()
        {
            var p = Root<DeathBlock>("DeathBlock");
            // Main is on the Dead layer, so this block's collider is the deadly kind throughout;
            // Floor is an empty holder.
            Part(p, "Main", Dead);
            Child(p, "Floor");
            return p;
        }

        static GameObject Dome()
        {
            var p = WithRootAnimator(Root<Dome>("Dome"));
            // A blank clip that only carries a name.
            p.GetComponent<Dome>().Antenna = new AudioClip { name = "Antenna" };
            var main = Part(p, "Main", Solid);
            // Part0 to Part7 fill indices 0 to 7, which pushes the antennas added next to indices
            // 8 to 10.
            for (int i = 0; i < 8; i++) Child(main, "Part" + i);
            // children 8, 9 and 10: the antennas, each lit by its child 0
            string[] antennas = { "CircleAntenna", "CircleAntenna2", "CircleAntenna3" };
            for (int i = 0; i < antennas.Length; i++)
            {
                // The x offsets are (i - 1) * Px / 3, giving about -0.0033, 0 and +0.0033. Each
                // antenna is Px/6 square at height 0.0055, just above Main's top edge.
                var a = Part(main, antennas[i], Solid, Px / 6f, Px / 6f, (i - 1) * Px / 3f, Px * 0.55f);
                // Light is the antenna's child 0 and starts inactive.
                Child(a, "Light").SetActive(false);
            }
            return p;
        }

        static GameObject ElevatorBlock()
        {
            var p = Root<ElevatorBlock>("ElevatorBlock");
            var main = Part(p, "Main", Solid);
            With<Animator>(main);
            // An empty chain, Main/Plate/LightTriangle/Glow, with no components.
            Child(Child(Child(main, "Plate"), "LightTriangle"), "Glow");
            return p;
        }

        static GameObject Feather()
        {
            var p = Root<Feather>("Feather");
            var main = Part(p, "Main", 0, trigger: true); // caught, not bounced on
            With<Animator>(main);
            With<FeatherTouch>(main);
            Particles(p, "FeatherParticles");
            return p;
        }

        static GameObject FlyingFace()
        {
            var p = WithRootAnimator(Root<FlyingFace>("FlyingFace"));
            var f = p.GetComponent<FlyingFace>();
            // Black and white colour fields that the script reads.
            f.White = Color.white;
            f.Black = Color.black;
            var main = Part(p, "Main", Solid);
            var head = Part(main, "CircleNEW512", Solid, Px / 2f, Px / 2f, 0f, Px * 0.75f);
            // The head's collider is Px/2, and the 0.5 scale halves it again in Main's units to
            // 0.0025. Every child added below it inherits that half scale.
            head.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            With<SpriteRenderer>(head);
            var third = Child(head, "ThirdEyeTop");
            With<SpriteRenderer>(third);
            Child(third, "Glow");
            Child(head, "Glow");
            Child(head, "Mouth");
            Particles(head, "Particle System");
            // The gradient hangs from Main, not from the half-scaled head.
            With<SpriteRenderer>(Child(main, "256Gradient"));
            return p;
        }

        static GameObject FlyingSquare()
        {
            var p = WithRootAnimator(Root<FlyingSquare>("FlyingSquare"));
            // The fly trigger script sits on a solid, non-trigger collider.
            With<FlyingSquareFlyTrigger>(Part(p, "Main", Solid));
            return p;
        }

        static GameObject GlowingBall()
        {
            var p = Root<GlowingBall>("GlowingBall");
            // This Main collider is 1 by 1 in its own units, a hundred times Px.
            var main = Part(p, "Main", 0, 1f, 1f); // SetScale gives Main scale/100
            With<Animator>(main);
            Particles(main, "Explosion");
            // The 6 by 6 trigger hangs from the root, not from Main, so Main's scale does not
            // resize it.
            With<GlowingBallTrigger>(Part(p, "GlowingBallTrigger", 0, 6f, 6f, trigger: true));
            return p;
        }

        static GameObject Grid()
        {
            var p = WithRootAnimator(Root<Grid>("Grid"));
            var main = Part(p, "Main", Solid);
            // The switch is Px/4 by Px/8, centred at 0.0055, so it spans about 0.0049 to 0.0061
            // and straddles Main's top edge. Square1 to Square3 follow, each with an Animator.
            Part(main, "Switch", Solid, Px / 4f, Px / 8f, 0f, Px * 0.55f);
            for (int i = 1; i <= 3; i++) With<Animator>(Child(main, "Square" + i));
            return p;
        }

        static GameObject HalfPipe()
        {
            var p = Root<HalfPipe>("HalfPipe");
            // The collider child here is named Log rather than Main.
            var log = Part(p, "Log", Solid);
            // The two triangles mirror each other at x ±0.004. Each is Px/5 wide, so it reaches
            // from ±0.003 to ±0.005, flush with Log's side edges, and spans 0.00475 to 0.00725
            // vertically. Both carry HalfPipeTouch.
            With<HalfPipeTouch>(Part(log, "TriangleLeft", Solid, Px / 5f, Px / 4f, -Px * 0.4f, Px * 0.6f));
            With<HalfPipeTouch>(Part(log, "TriangleRight", Solid, Px / 5f, Px / 4f, Px * 0.4f, Px * 0.6f));
            Child(log, "LightBorderLeft");
            Child(log, "LightBorderRight");
            Child(log, "Eye1");
            return p;
        }

        static GameObject House1()
        {
            var p = Root<House1>("House1");
            var log = Part(p, "Log", Solid);
            // The stack collider sits right of centre at x 0.003; Door/Light starts inactive.
            Part(log, "stack", Solid, Px / 6f, Px / 4f, Px * 0.3f, Px * 0.6f);
            Child(Child(log, "Door"), "Light").SetActive(false);
            return p;
        }

        static GameObject LightBeams()
        {
            var p = Root<LightBeams>("LightBeams");
            Part(p, "Main", Solid);
            Child(p, "Drawings");
            return p;
        }

        static GameObject LightCube()
        {
            var p = Root<LightCube>("LightCube");
            // Main is on layer 0 but is not a trigger.
            Part(p, "Main", 0);
            p.GetComponent<LightCube>().explosion = Particles(p, "Explosion");
            return p;
        }

        static GameObject LightSpark()
        {
            var p = Root<LightSpark>("LightSpark");
            With<Animator>(Part(p, "Main", 0));
            return p;
        }

        static GameObject MountainBlock()
        {
            var p = WithRootAnimator(Root<MountainBlock>("MountainBlock"));
            var main = Part(p, "Main", Solid);
            // touchMe tells the observatories apart by the parent of the collider hit
            var ob1 = Child(main, "Observatory", -Px * 0.25f, Px * 0.5f);
            With<Animator>(ob1);
            Part(ob1, "Cupola", Solid, Px / 6f, Px / 6f, 0f, Px / 12f);
            var ob2 = Child(main, "Observatory2", Px * 0.25f, Px * 0.5f);
            With<Animator>(ob2);
            Part(ob2, "Cupola2", Solid, Px / 6f, Px / 6f, 0f, Px / 12f);
            return p;
        }

        static GameObject MovingBlock()
        {
            var p = Root<MovingBlock>("MovingBlock");
            // A kinematic Rigidbody2D on the root, the only body any builder here adds.
            With<Rigidbody2D>(p).isKinematic = true;
            Part(p, "Main", Solid);
            return p;
        }

        static GameObject MovingWall()
        {
            var p = Root<MovingWall>("MovingWall");
            var main = Part(p, "Main", Solid);
            With<Animator>(Child(main, "wall"));
            return p;
        }

        static GameObject MultiBlock()
        {
            var p = Root<MultiBlock>("MultiBlock");
            var log = Part(p, "Log", Solid);
            // every child of Log is a breakable fragment along its top
            for (int i = 0; i < 6; i++)
            {
                // Fragment i sits at x = (i - 2.5) * Px / 6 and is Px/6 wide, so the six fragments
                // tile from -0.005 to +0.005, Main's full width, edge to edge. They are on layer 0
                // and span about 0.00498 to 0.00623 vertically.
                var frag = Part(log, "Frag" + i, 0, Px / 6f, Px / 8f, (i - 2.5f) * Px / 6f, Px * 0.56f);
                With<SpriteRenderer>(frag);
                Child(frag, "Light");
                With<MultiBlock_Frag>(frag);
            }
            // Top with its Jump child, and Top2, hang from the root rather than from Log, so they
            // are not among Log's fragments.
            var top = Child(p, "Top");
            Child(top, "Jump");
            Child(p, "Top2");
            Particles(p, "Explosion");
            return p;
        }

        static GameObject PiramydBlock()
        {
            var p = Root<PiramydBlock>("PiramydBlock");
            // Two solid colliders with the same centre and size, each with its own Animator.
            With<Animator>(Part(p, "Main", Solid));
            With<Animator>(Part(p, "Main2", Solid));
            return p;
        }

        static GameObject RedBlock()
        {
            var p = WithRootAnimator(Root<RedBlock>("RedBlock"));
            // The collider child is named "redblock".
            Part(p, "redblock", Solid);
            Child(p, "Drawings");
            return p;
        }

        static GameObject RedDown()
        {
            var p = Root<RedDown>("RedDown");
            var main = Part(p, "Main", Solid);
            With<Animator>(main);
            Child(main, "Eye1");
            Child(main, "Eye2");
            return p;
        }

        static GameObject Roger()
        {
            var p = WithRootAnimator(Root<Roger>("Roger"));
            var main = Part(p, "Main", Solid);
            string[] switches = { "Switch", "Switch1", "Switch2", "Switch3" };
            // The switches are spaced Px/4 apart, at x = -0.00375, -0.00125, 0.00125 and 0.00375.
            // Each is Px/6 wide, so neighbours leave a gap of about 0.0008.
            for (int i = 0; i < switches.Length; i++)
                Part(main, switches[i], Solid, Px / 6f, Px / 8f, (i - 1.5f) * Px / 4f, Px * 0.55f);
            return p;
        }

        static GameObject RotationDoor()
        {
            var p = Root<RotationDoor>("RotationDoor");
            var main = Part(p, "Main", Solid);
            Child(main, "Bar");
            return p;
        }

        static GameObject RuffGround()
        {
            var p = WithRootAnimator(Root<RuffGround>("RuffGround"));
            var main = Part(p, "Main", Solid);
            Child(main, "LightTriangle");
            Child(p, "Ruff");
            Child(p, "Ruff2");
            // Unlike the other parts, RuffOff is a root-level collider sized 6 by 2 rather than a
            // fraction of Px.
            Part(p, "RuffOff", Solid, 6f, 2f); // the light switch; scaled by width/1000 in Initialize
            return p;
        }

        static GameObject SawBlock()
        {
            var p = Root<SawBlock>("SawBlock");
            var main = Part(p, "Main", Solid);
            // the saw: moved to the root in Awake, scaled by width/1050
            With<Animator>(Part(main, "Circle", Dead, 4f, 4f, 0f, Px / 2f));
            return p;
        }

        static GameObject Slope()
        {
            var p = WithRootAnimator(Root<Slope>("Slope"));
            var main = Part(p, "Main", Solid);
            // This switch sits off centre, at x 0.003.
            Part(main, "Switch", Solid, Px / 4f, Px / 8f, Px * 0.3f, Px * 0.55f);
            return p;
        }

        static GameObject SqueezBlock()
        {
            var p = Root<SqueezBlock>("SqueezBlock");
            With<Animator>(Part(p, "Main", Solid));
            return p;
        }

        static GameObject WallBlock3()
        {
            var p = Root<WallBlock3>("WallBlock3");
            // Two solid colliders, centred on the root at the same size.
            Part(p, "Main", Solid);
            Part(p, "Main2", Solid);
            return p;
        }

        static GameObject WhiteBlock()
        {
            var p = Root<WhiteBlock>("WhiteBlock");
            Part(p, "Main", Solid);
            With<Animator>(Child(p, "Drawings"));
            return p;
        }

        // ---- ghost and flag ----

        static GameObject BlackGhost()
        {
            var p = Root<BlackGhost>("BlackGhost");
            p.AddComponent<Animator>();
            // LocalFlag and LocalFlagArrived are the ghost's only children, and the ghost has no
            // collider.
            Child(p, "LocalFlag");
            var arrived = Child(p, "LocalFlagArrived");
            With<LineRenderer>(arrived);
            With<LineLight>(arrived);
            arrived.SetActive(false); // lit by Onflag, once its block is set
            return p;
        }

        static GameObject FlagPrefab()
        {
            // The flag gets no collider, and its Canvas/Text children have none either. A hit on
            // it therefore resolves, through GameHost.ColliderOf, to the nearest collider among
            // its parents.
            var p = Root<Flag>("Flag");
            p.AddComponent<Animator>();
            p.AddComponent<SpriteRenderer>();
            var canvas = Child(p, "Canvas");
            With<Text>(Child(canvas, "Text"));
            return p;
        }
    }
}
