// Stand-in for the Android activity that hosts the game, reached through AndroidJNI: the
// current activity is of the game's own activity class; each call on it prints
// "activity NAME(ARGS)", and StartRateDlg answers false.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct jvalue
    {
        public int i;
    }

    public static class AndroidJNI
    {
        const string ActivityClass = "com/eltania/phisics/dino/Action_DinoActivity";
        static List<string> handles = new List<string>();

        static IntPtr Handle(string what)
        {
            int i = handles.IndexOf(what);
            if (i < 0) { handles.Add(what); i = handles.Count - 1; }
            return new IntPtr(i + 1);
        }
        static string What(IntPtr handle) { return handles[(int)handle - 1]; }

        public static int AttachCurrentThread() { return 0; }
        public static IntPtr FindClass(string name) { return Handle("class " + name); }
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return Handle("field " + name); }
        public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID) { return Handle("object " + ActivityClass); }
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return Handle("method " + name + " " + sig); }
        /// <summary>
        /// Only names are compared, after cutting the "object " and "class " prefixes, so this is
        /// true just for the game's activity class. Real JNI also accepts superclasses and
        /// interfaces.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) { return What(obj).Substring(7) == What(clazz).Substring(6); }

        static void Call(IntPtr methodID, jvalue[] args)
        {
            string[] m = What(methodID).Split(' ');
            string arg = m[2].StartsWith("(I") ? args[0].i.ToString() : "";
            World.Out.WriteLine("activity " + m[1] + "(" + arg + ")");
        }
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { Call(methodID, args); }
        public static bool CallBooleanMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { Call(methodID, args); return false; }
    }
}
