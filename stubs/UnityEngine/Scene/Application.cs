// Stands in for UnityEngine.Application, Handheld and ScreenCapture: quit ends the host's run, URLs, movies and screenshots are printed.
namespace UnityEngine
{
    /// <summary>
    /// Application calls are only recorded here: Quit sets the host's quit flag, and URLs, movies,
    /// vibration and screenshots are printed rather than carried out.
    /// </summary>
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, LinuxPlayer }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = 60;
        public static string persistentDataPath => System.IO.Path.GetTempPath();

        public static void Quit()
        {
            Engine.Print("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) => Engine.Print("open url " + url);

        public static void LoadLevel(string name) => Engine.RequestScene(name);
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
            Engine.Print("movie " + path);

        public static void Vibrate() => Engine.Print("vibrate");
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) => Engine.Print("screenshot " + filename);
    }
}
