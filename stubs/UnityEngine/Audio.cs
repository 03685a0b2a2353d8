// Stand-in for Unity's audio: AudioSource records what it plays; AudioClip reads its length from
// the WAV header. No sound is made.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        internal static AudioClip FromWav(string file)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
            {
                r.BaseStream.Seek(28, SeekOrigin.Begin);
                int byteRate = r.ReadInt32();
                r.BaseStream.Seek(40, SeekOrigin.Begin);
                int dataSize = r.ReadInt32();
                return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = byteRate == 0 ? 0 : (float)dataSize / byteRate };
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public List<string> m_Played = new List<string>();    // 播放记录

        public void Play()
        {
            if (clip == null) return;
            // isPlaying stays true until Stop or Pause, while in Unity it turns false once a
            // non-looping clip ends.
            isPlaying = true;
            m_Played.Add(clip.name);
        }

        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (enabled) m_Played.Add(oneShot.name);
        }
    }
}
