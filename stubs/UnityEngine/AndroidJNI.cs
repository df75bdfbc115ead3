// Stand-in for the engine's Java bridge on Android devices: off a device it answers zero and null.
using System;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            return IntPtr.Zero;
        }

        public static string GetStaticStringField(IntPtr clazz, IntPtr fieldID)
        {
            return null;
        }
    }
}
