// A stand-in for the Unity engine: sound clips and sources. There is no sound device: a source that plays prints its clip's name.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;

        /// <summary>
        /// Pitch, volume and loop are ignored here; Unity applies them.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public static class Resources
    {
        // Reads Resources/<path>.wav beside the program; the clip's length comes from its header.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file))
            {
                return null;
            }
            byte[] wav = File.ReadAllBytes(file);
            int byteRate = 0;
            int dataSize = 0;
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                string chunk = Encoding.ASCII.GetString(wav, i, 4);
                if (chunk == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(wav, i + 16);
                }
                else if (chunk == "data")
                {
                    dataSize = BitConverter.ToInt32(wav, i + 4);
                }
            }
            return new AudioClip { name = path, length = (float)dataSize / byteRate } as T;
        }
    }
}
