// Stands in for UnityEngine.Screen: the size of the screen in pixels, 1280 x 720 unless the host sets another.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
