using UnityEngine;

namespace Host
{
    /// <summary>
    /// The level generator of "LightGiftMain": "BlockMachine" with BlockMachine. Its blocks come from
    /// the pool that BlockPrefabs fills.
    /// </summary>
    public static class LevelScene
    {
        public static GameObject Build()
        {
            var go = new GameObject("BlockMachine");
            go.AddComponent<BlockMachine>();
            return go;
        }
    }
}
