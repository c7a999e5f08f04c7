// Stand-in for Unity's WebCamTexture/WebCamDevice (one blank front-facing camera) and the Android Java bridge (fails: no Java runtime).
namespace UnityEngine
{
    public struct WebCamDevice
    {
        internal string nameValue;
        internal bool isFrontFacingValue;

        public string name
        {
            get { return nameValue; }
        }

        public bool isFrontFacing
        {
            get { return isFrontFacingValue; }
        }
    }

    public sealed class WebCamTexture : Texture
    {
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.deviceName = deviceName;
            widthValue = requestedWidth;
            heightValue = requestedHeight;
        }

        internal string deviceName;

        public static WebCamDevice[] devices
        {
            // Always one front-facing camera here, whereas Unity lists the cameras the device
            // actually has.
            get { return new[] { new WebCamDevice { nameValue = "Front Camera", isFrontFacingValue = true } }; }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only sets the flag here, with no frames captured, whereas Unity starts streaming
            // from the camera.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // Every use fails, as it does where no Java runtime is present.
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        internal static System.Exception NoJava(string what)
        {
            return new System.Exception(what + ": no Java runtime");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw NoJava("AndroidJavaObject.Call");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw NoJava("AndroidJavaObject.CallStatic");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw NoJava("AndroidJavaObject.CallStatic");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NoJava("AndroidJavaObject.GetStatic");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw NoJava("AndroidJavaClass");
        }
    }
}
