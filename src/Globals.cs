/*
 * Shared first-launch flag, plus a coroutine that waits a given time.
 */
using System.Collections;
using UnityEngine;

public static class Globals {
    public static bool firstLaunch = true;

    public static IEnumerator BlockWait(float time) {
        yield return new WaitForSeconds(time);
    }
}
