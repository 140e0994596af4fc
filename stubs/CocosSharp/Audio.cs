// Stands in for CocosSharp: the audio engine (plays nothing, prints each call) and content files.
using System;
using System.IO;
using System.Threading;

namespace CocosSharp
{
    public class CCAudioEngine
    {
        int lastEffectId;
        string music;
        float musicVolume = 1, effectsVolume = 1;

        public static CCAudioEngine SharedEngine { get; } = new CCAudioEngine();

        public bool BackgroundMusicPlaying { get; private set; }

        public float BackgroundMusicVolume
        {
            get => musicVolume;
            set { musicVolume = value; Print($"music volume {value}"); }
        }

        public float EffectsVolume
        {
            get => effectsVolume;
            set { effectsVolume = value; Print($"effects volume {value}"); }
        }

        /// <summary>
        /// Nothing is played and the id is just a running count from 1, whereas the engine plays
        /// the file and returns an id for that sound which StopEffect can stop.
        /// </summary>
        public int PlayEffect(string filename, bool loop = false)
        {
            var id = Interlocked.Increment(ref lastEffectId);
            Print($"play effect {filename} (id {id})" + (loop ? " loop" : ""));
            return id;
        }

        public void StopEffect(int soundId) => Print($"stop effect {soundId}");

        public void PlayBackgroundMusic(string filename, bool loop = false)
        {
            music = filename;
            BackgroundMusicPlaying = true;
            Print($"play music {filename}" + (loop ? " loop" : ""));
        }

        public void StopBackgroundMusic(bool releaseData = false)
        {
            BackgroundMusicPlaying = false;
            if (releaseData)
                music = null;
            Print("stop music" + (releaseData ? " (released)" : ""));
        }

        public void ResumeBackgroundMusic()
        {
            BackgroundMusicPlaying = music != null;
            Print(music != null ? $"resume music {music}" : "resume music (none loaded)");
        }

        static void Print(string text) => Console.WriteLine("[audio] " + text);
    }

    public static class CCFileUtils
    {
        // Opens Content/<path> beside the program.
        public static Stream GetFileStream(string path) =>
            File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Content", path));
    }
}
