using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The tutorial of "LightGiftMain", with blank art: "tutorial" (Tutorial) under the canvas, one
    /// hidden box per hint (a Text, named as Tutorial looks it up), and the same set under "Client"
    /// for the published variant. The game has no tutorial texts in its language files: they are here.
    /// </summary>
    public static class TutorialScene
    {
        static readonly string[,] Boxes = {
            { "Intro", "Welcome! The sun bounces from block to block. Tap to start." },
            { "Controls", "Hold your finger down to light the sun's flame and bounce higher. Tap to continue." },
            { "Checkpoints", "Ghosts wait on the blocks ahead. Bounce on them to catch them. Tap to continue." },
            { "SeeFlag", "A flag! Bounce on its block to light the checkpoint. Tap to continue." },
            { "Missed", "You passed the flag. Catch the next one to save your way. Tap to continue." },
            { "FirstGhost", "Your first ghost! Each ghost is a point. Tap to continue." },
            { "FirstLight", "Checkpoint lit! You will start again from here. Tap to continue." },
            { "FirstDeath", "The sun went out: block sides and dark blocks are deadly. Tap to try again." },
            { "PowerFlame", "Hold with two fingers for the power flame. Tap to continue." },
            { "BirdControl", "Light cubes fill the bird's fuel: press the bird button to steer the sun while it lasts. Tap to continue." },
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
            for (int i = 0; i < Boxes.GetLength(0); i++)
            {
                var box = new GameObject(Boxes[i, 0]);
                box.transform.SetParent(parent);
                box.AddComponent<Text>().text = Boxes[i, 1];
                box.SetActive(false);
            }
        }
    }
}
