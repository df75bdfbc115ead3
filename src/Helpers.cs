/*
 * Static helpers for array shuffling, signed angles and the Android device manufacturer.
 */
using System;
using UnityEngine;

public static class Helpers {
    public static void ShuffleArray<T>(T[] arr) {
        // Fisher-Yates shuffle in place; Range(0, i + 1) includes i, so an element may stay put.
        for (int i = arr.Length - 1; i > 0; i--) {
            int n = UnityEngine.Random.Range(0, i + 1);
            T temp = arr[i];
            arr[i] = arr[n];
            arr[n] = temp;
        }
    }

    public static float GetAngle(Vector2 v1, Vector2 v2)
    {
        // The sign of the cross product gives the turn direction: (1,0) to (0,1) is 90, and the
        // reverse is -90.
        float sign = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);
        return Vector2.Angle(v1, v2) * sign;
    }

    public static string GetManufacturer() {
        IntPtr buildClass = AndroidJNI.FindClass("android/os/Build");
        IntPtr fieldID = AndroidJNI.GetStaticFieldID(buildClass, "MANUFACTURER", "Ljava/lang/String;");
        string manufacturer = AndroidJNI.GetStaticStringField(buildClass, fieldID);
        return manufacturer;
    }
}
