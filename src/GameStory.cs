/// <summary>
/// The story: the levels in order, one per checkpoint (levelExtends 0). Past its end the game draws
/// levels 1 and up at random. Main scales are about 100 a unit; the floor is at y 0.
/// </summary>
public static class GameStory {

  /// <summary>
  /// Has no initializer, so it is null until some code assigns it; within this class only
  /// gameStoryFull is filled in.
  /// </summary>
  public static Level[] gameStory;

  /// <summary>
  /// Eight levels, indices 0 to 7. BlockMachine draws from a level's blocks and floatings through
  /// Pick, which first hands out each entry once in array order and only then draws by weight. So
  /// the first random block of each level here is its entry 0, "Block", unless a checkpoint comes
  /// first; StartLevel sets lastSkipped, so no hole comes before it. Each type string goes to
  /// blockPool.GetPoolLink and is later looked up in poolLinks by GetBlockType, so it must name a
  /// pool entry. Repeated types, such as the three "RuffGround" entries in level 4, are separate
  /// entries, each laid once and weighted on its own.
  /// </summary>
  public static Level[] gameStoryFull = new Level[] {
    // 0: the beach, with the tutorial
    new LevelInfo {
      // Every entry sets these same four fields, and BlockMachine reads none of them, only blocks
      // and floatings. envId runs 0 to 3 over entries 0 to 3 and repeats over entries 4 to 7.
      // deathFloorHeight rises from 0.5 to 1, and kmLength grows from 6 to 14. Fill places
      // floatings only while the array is non-empty, and every entry here has two to four.
      kmLength = 6, levelExtends = 0, envId = 0, deathFloorHeight = 0.5f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 500f, 7, 1.5f),
        new LevelRandoms("Block", 2f, 300f, 600f, 300f, 600f),
        new LevelRandoms("BasicBlock", 1f, 300f, 500f, 200f, 400f),
        new LevelRandoms("BasicBlock", 1f, 300f, 500f, 200f, 400f, 1),
        new LevelRandoms("BigBlock", 1f, 700f, 1000f, 300f, 500f),
        new LevelRandoms("Conveyor", 1f, 600f, 900f, 200f, 300f),
        new LevelRandoms("BlockPine", 1f, 200f, 300f, 400f, 700f),
        new LevelRandoms("ClimbBlock", 1f, 300f, 500f, 300f, 600f),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("LightCube", 2f, 100f, 150f, 7f, 10f, 30f),
        new LevelFloatingRandoms("Feather", 1f, 175f, 175f, 8f, 12f, 30f),
      },
    },
    // 1
    new LevelInfo {
      kmLength = 8, levelExtends = 0, envId = 1, deathFloorHeight = 0.5f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("Block", 1f, 300f, 600f, 300f, 600f),
        new LevelRandoms("Bank", 1f, 400f, 600f, 400f, 700f),
        new LevelRandoms("WhiteBlock", 1f, 400f, 600f, 300f, 600f),
        new LevelRandoms("ColoredBlock", 1f, 300f, 500f, 300f, 500f),
        new LevelRandoms("ColoredBlock", 1f, 300f, 500f, 300f, 500f, 2),
        new LevelRandoms("BlackBlock", 1f, 300f, 500f, 300f, 600f),
        new LevelRandoms("BlackBlock", 1f, 300f, 500f, 300f, 600f, 1),
        new LevelRandoms("BlockAngle", 1f, 300f, 500f, 300f, 500f),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("FlyingCube", 2f, 150f, 250f, 8f, 12f, 25f),
        new LevelFloatingRandoms("FlyingWhite", 2f, 150f, 250f, 8f, 12f, 25f),
        new LevelFloatingRandoms("Back", 1f, 150f, 150f, 8f, 12f, 30f),
      },
    },
    // 2
    new LevelInfo {
      kmLength = 8, levelExtends = 0, envId = 2, deathFloorHeight = 0.8f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("Column", 1f, 200f, 300f, 600f, 900f),
        new LevelRandoms("Dome", 1f, 400f, 600f, 400f, 600f),
        new LevelRandoms("Grid", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("House1", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("HalfPipe", 1f, 600f, 900f, 200f, 300f),
        new LevelRandoms("JumpBlock", 1f, 300f, 500f, 200f, 400f),
        new LevelRandoms("LightBeams", 1f, 400f, 600f, 300f, 600f),
        new LevelRandoms("LightPalmsBlock", 1f, 300f, 500f, 300f, 600f),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("FlyingSaucer", 2f, 150f, 250f, 9f, 13f, 25f),
        new LevelFloatingRandoms("GlowingBall", 1f, 100f, 200f, 8f, 12f, 35f),
        new LevelFloatingRandoms("SpeedArrow", 1f, 150f, 250f, 7f, 10f, 30f),
      },
    },
    // 3
    new LevelInfo {
      kmLength = 10, levelExtends = 0, envId = 3, deathFloorHeight = 0.8f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("BasicBlock", 1f, 300f, 500f, 200f, 400f, 3),
        new LevelRandoms("MountainBlock", 1f, 700f, 1000f, 500f, 800f),
        new LevelRandoms("MovingBlock", 1f, 300f, 500f, 300f, 600f, 0, 3f),
        new LevelRandoms("MovingWall", 1f, 300f, 500f, 400f, 700f),
        new LevelRandoms("MultiBlock", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("MultiBlock", 1f, 400f, 600f, 300f, 500f, 2),
        new LevelRandoms("Passage", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("PiramydBlock", 1f, 400f, 700f, 300f, 600f),
        new LevelRandoms("PiramydBlock", 1f, 400f, 700f, 300f, 600f, 1),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("FlyingSquare", 2f, 150f, 250f, 9f, 13f, 25f),
        new LevelFloatingRandoms("LightSpark", 1f, 200f, 600f, 10f, 14f, 30f),
        new LevelFloatingRandoms("SpeedArrowUP", 1f, 150f, 250f, 7f, 10f, 30f),
      },
    },
    // 4
    new LevelInfo {
      kmLength = 10, levelExtends = 0, envId = 0, deathFloorHeight = 1f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("RedBlock", 1f, 300f, 500f, 300f, 500f),
        new LevelRandoms("RedBlock", 1f, 300f, 500f, 300f, 500f, 1),
        new LevelRandoms("RedDown", 1f, 300f, 500f, 300f, 600f),
        new LevelRandoms("Roger", 1f, 400f, 600f, 400f, 600f),
        new LevelRandoms("Roger", 1f, 400f, 600f, 400f, 600f, 1),
        new LevelRandoms("RotationDoor", 1f, 300f, 500f, 400f, 700f),
        new LevelRandoms("RuffGround", 1f, 500f, 800f, 200f, 400f),
        new LevelRandoms("RuffGround", 1f, 500f, 800f, 200f, 400f, 3),
        new LevelRandoms("RuffGround", 1f, 500f, 800f, 200f, 400f, 5),
        new LevelRandoms("SawBlock", 1f, 400f, 600f, 200f, 400f),
        new LevelRandoms("SawBlock", 1f, 400f, 600f, 200f, 400f, 1),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("FlyingIceCube", 2f, 150f, 250f, 9f, 13f, 25f),
        new LevelFloatingRandoms("DisturbingDiamond", 1f, 150f, 250f, 8f, 12f, 35f),
        new LevelFloatingRandoms("EmptyFlying", 1f, 150f, 250f, 9f, 13f, 30f),
      },
    },
    // 5
    new LevelInfo {
      kmLength = 12, levelExtends = 0, envId = 1, deathFloorHeight = 1f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("ShiftSquare", 1f, 300f, 500f, 300f, 500f),
        new LevelRandoms("Slope", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("Slope", 1f, 400f, 600f, 300f, 500f, 1),
        new LevelRandoms("SqueezBlock", 1f, 300f, 500f, 300f, 500f),
        new LevelRandoms("WallBlock", 1f, 200f, 300f, 600f, 900f),
        new LevelRandoms("WallBlock", 1f, 200f, 300f, 600f, 900f, 10),
        new LevelRandoms("WallBlock3", 1f, 200f, 300f, 600f, 900f),
        new LevelRandoms("WallBlock3", 1f, 200f, 300f, 600f, 900f, 1),
        new LevelRandoms("BlockWater", 1f, 500f, 800f, 250f, 350f),
        new LevelRandoms("Lava", 1f, 400f, 600f, 150f, 250f),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("Feather", 1f, 175f, 175f, 8f, 12f, 30f),
        new LevelFloatingRandoms("LightCube", 2f, 100f, 150f, 7f, 10f, 25f),
        new LevelFloatingRandoms("Back", 1f, 150f, 150f, 8f, 12f, 35f),
      },
    },
    // 6
    new LevelInfo {
      kmLength = 12, levelExtends = 0, envId = 2, deathFloorHeight = 1f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("DeathBlock", 1f, 300f, 500f, 200f, 400f),
        new LevelRandoms("Digger", 1f, 300f, 500f, 300f, 600f),
        new LevelRandoms("DoorPit", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("ElevatorBlock", 1f, 300f, 500f, 400f, 700f),
        new LevelRandoms("Esse", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("FlyingFace", 1f, 400f, 600f, 300f, 500f),
        new LevelRandoms("BlackBlock", 1f, 300f, 500f, 300f, 600f, 2),
        new LevelRandoms("BlockAngle", 1f, 300f, 500f, 300f, 500f, 1),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("GlowingBall", 1f, 100f, 200f, 8f, 12f, 35f),
        new LevelFloatingRandoms("FlyingCube", 2f, 150f, 250f, 8f, 12f, 25f),
        new LevelFloatingRandoms("SpeedArrowUP", 1f, 150f, 250f, 7f, 10f, 30f),
      },
    },
    // 7
    new LevelInfo {
      kmLength = 14, levelExtends = 0, envId = 3, deathFloorHeight = 1f,
      blocks = new LevelRandoms[] {
        new LevelRandoms("Block", 3f, 400f, 600f, 300f, 600f, 7, 2f),
        new LevelRandoms("Block", 1f, 300f, 600f, 300f, 600f),
        new LevelRandoms("BigBlock", 1f, 700f, 1000f, 300f, 500f),
        new LevelRandoms("Dome", 1f, 400f, 600f, 400f, 600f, 2),
        new LevelRandoms("RuffGround", 1f, 500f, 800f, 200f, 400f, 1),
        new LevelRandoms("MultiBlock", 1f, 400f, 600f, 300f, 500f, 1),
        new LevelRandoms("ColoredBlock", 1f, 300f, 500f, 300f, 500f, 3),
        new LevelRandoms("SawBlock", 1f, 400f, 600f, 200f, 400f, 1),
        new LevelRandoms("BlockWater", 1f, 500f, 800f, 250f, 350f),
        new LevelRandoms("MovingBlock", 1f, 300f, 500f, 300f, 600f, 0, 3f),
      },
      floatings = new LevelFloatingRandoms[] {
        new LevelFloatingRandoms("SpeedArrow", 1f, 150f, 250f, 7f, 10f, 30f),
        new LevelFloatingRandoms("FlyingSaucer", 1f, 150f, 250f, 9f, 13f, 30f),
        new LevelFloatingRandoms("LightSpark", 1f, 200f, 600f, 10f, 14f, 30f),
        new LevelFloatingRandoms("FlyingSquare", 1f, 150f, 250f, 9f, 13f, 30f),
      },
    },
  };
}
