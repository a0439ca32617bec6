using UnityEngine;

namespace PoliceSniper
{
    /// <summary>
    /// Plays the music on one source that lives across scene loads.
    /// </summary>
    public static class AudioManager
    {
        private static AudioSource musicSource;

        /// <summary>
        /// Asking again for the clip already playing only sets the volume, so the music carries on
        /// through a scene load.
        /// </summary>
        public static void PlayMusic(string name, float volume)
        {
            if (musicSource == null)
            {
                GameObject go = new GameObject("Music");
                Object.DontDestroyOnLoad(go);
                musicSource = go.AddComponent<AudioSource>();
                musicSource.loop = true;
            }
            if (musicSource.clip == null || musicSource.clip.name != name)
            {
                // Placeholder: the music asset is not in this project, so the clip is a blank one of that name.
                musicSource.clip = AudioClip.Create(name, 1, 1, 44100, false);
                musicSource.Play();
            }
            musicSource.volume = volume;
        }
    }
}
