using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The tutorial of "LightGiftMain", with blank art: "tutorial" (Tutorial) under the canvas, one
    /// hidden box per hint (an empty Text, named as Tutorial looks it up), and the same set under
    /// "Client" for the published variant.
    /// </summary>
    public static class TutorialScene
    {
        static readonly string[] Boxes = {
            "Intro", "Controls", "Checkpoints", "SeeFlag", "Missed", "FirstGhost", "FirstLight", "FirstDeath",
            "PowerFlame", "BirdControl",
        };

        public static GameObject Build(Transform canvas)
        {
            var go = new GameObject("tutorial");
            go.transform.SetParent(canvas);
            go.AddComponent<Tutorial>();
            AddBoxes(go.transform);

            var client = new GameObject("Client");
            client.transform.SetParent(go.transform);
            AddBoxes(client.transform);

            return go;
        }

        static void AddBoxes(Transform parent)
        {
            foreach (string name in Boxes)
            {
                var box = new GameObject(name);
                box.transform.SetParent(parent);
                box.AddComponent<Text>();
                box.SetActive(false);
            }
        }
    }
}
