// Stand-ins for the Android device and the renderer, with only the members GeneralSharing calls:
// each Java call prints its class, method and arguments and returns a stand-in object (a constant
// returns its qualified name); a screenshot is a blank placeholder file.
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("Android stand-in: new " + className + "(" + string.Join(", ", args) + ")");
        }

        protected AndroidJavaObject(bool quiet, string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android stand-in: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(fieldName, null);
        }

        private T Result<T>(string member, object[] args)
        {
            string name = className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")");
            return typeof(T) == typeof(string) ? (T)(object)name : (T)(object)new AndroidJavaObject(true, name);
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(true, className)
        {
        }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new byte[0]);
        }
    }
}
