using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// A button's wiring, as the scene sets it: `click PATH` sends Clicked to the object.
    /// </summary>
    public class Click : MonoBehaviour
    {
        public Action action;

        void Clicked()
        {
            action();
        }
    }

    /// <summary>
    /// One transition of an animator controller: once the bool is set, the animator goes to the state
    /// (whose events then fire).
    /// </summary>
    public class BoolTransition : MonoBehaviour
    {
        public string parameter, state;

        void Update()
        {
            var animator = GetComponent<Animator>();
            if (animator.GetBool(parameter) && animator.currentState != state)
                animator.Play(state);
        }
    }
}
