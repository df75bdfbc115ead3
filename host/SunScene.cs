using UnityEngine;

namespace Host
{
    /// <summary>
    /// The player's ball of "LightGiftMain", with blank art: "CircleSun" (Sun, Rigidbody2D), its
    /// collider on the child "BounceTrigger", and the two flame particle systems Sun looks up.
    /// Sun also looks up "GameController", "Bird" and "/Canvas/BackButton", built by the scene.
    /// </summary>
    public static class SunScene
    {
        public static GameObject Build()
        {
            var sun = new GameObject("CircleSun");
            sun.transform.position = new Vector3(0, 5, 0);
            sun.AddComponent<Rigidbody2D>();
            sun.AddComponent<Sun>();

            var trigger = new GameObject("BounceTrigger");
            trigger.transform.SetParent(sun.transform);
            trigger.transform.localPosition = new Vector3(0, 0, 0);
            trigger.AddComponent<Collider2D>();
            trigger.AddComponent<BounceTrigger>();

            foreach (var name in new[] { "SunPs", "BigFlamePs" })
            {
                var ps = new GameObject(name);
                ps.transform.SetParent(sun.transform);
                ps.transform.localPosition = new Vector3(0, 0, 0);
                ps.AddComponent<ParticleSystem>();
            }

            return sun;
        }
    }
}
