// Stands in for the SoundManager audio asset: plays nothing, keeps its mute and pause state and answers from it.
// The ducking setting is the game's own SoundDuckingSetting enum (src/), taken here as System.Enum.
using UnityEngine;


public static class SoundManager
{
    static bool muted;
    static bool paused;
    static GameObject player;

    public static string CurrentLevel { get; private set; } = "";

    public static bool IsMusicMuted() => muted;

    public static bool IsPaused() => paused;

    public static void Mute() => muted = !muted;

    public static void Mute(bool toggle) => muted = toggle;

    public static void Pause() => paused = true;

    public static void UnPause() => paused = false;

    public static void StopMusic() { }

    public static void StopSFX()
    {
        if (player != null)
            foreach (AudioSource source in player.GetComponents<AudioSource>()) source.Stop();
    }

    public static void PlayConnection(string levelName, bool immediately = false) => CurrentLevel = levelName;

    public static AudioClip LoadFromGroup(string groupName) => new AudioClip { name = groupName };

    static AudioSource Play(GameObject at, AudioClip clip, bool loop)
    {
        if (at == null)
        {
            if (player == null)
            {
                player = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(player);
            }
            at = player;
        }
        AudioSource source = at.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.mute = muted;
        source.Play();
        if (paused) source.Pause();
        return source;
    }

    public static AudioSource PlaySFX(AudioClip clip, bool loop = false, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue,
        Vector3 location = default, System.Action runOnEndFunction = null, System.Enum duckingSetting = null,
        float duckVolume = 0f, float duckPitch = 1f, bool oneCopyPerFrame = true) => Play(null, clip, loop);

    public static AudioSource PlaySFX(string clipName, bool loop = false, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue,
        Vector3 location = default, System.Action runOnEndFunction = null, System.Enum duckingSetting = null,
        float duckVolume = 0f, float duckPitch = 1f) => Play(null, LoadFromGroup(clipName), loop);

    public static AudioSource PlaySFX(GameObject addTo, AudioClip clip, bool loop = false, float delay = 0f, float volume = float.MaxValue,
        float pitch = float.MaxValue, System.Action runOnEndFunction = null, System.Enum duckingSetting = null,
        float duckVolume = 0f, float duckPitch = 1f) => Play(addTo, clip, loop);

    public static AudioSource PlaySFX(GameObject addTo, string clipName, bool loop = false, float delay = 0f, float volume = float.MaxValue,
        float pitch = float.MaxValue, System.Action runOnEndFunction = null, System.Enum duckingSetting = null,
        float duckVolume = 0f, float duckPitch = 1f) => Play(addTo, LoadFromGroup(clipName), loop);

    public static AudioSource PlaySFXLoop(GameObject addTo, AudioClip clip, bool tillDestroy = true, float volume = float.MaxValue,
        float pitch = float.MaxValue, float maxDuration = 0f, System.Action runOnEndFunction = null,
        System.Enum duckingSetting = null, float duckVolume = 0f, float duckPitch = 1f) => Play(addTo, clip, true);

    public static AudioSource PlaySFXLoop(GameObject addTo, string clipName, bool tillDestroy = true, float volume = float.MaxValue,
        float pitch = float.MaxValue, float maxDuration = 0f, System.Action runOnEndFunction = null,
        System.Enum duckingSetting = null, float duckVolume = 0f, float duckPitch = 1f) => Play(addTo, LoadFromGroup(clipName), true);
}
