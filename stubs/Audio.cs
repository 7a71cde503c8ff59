// Stand-in for Unity's audio mixer (UnityEngine.Audio): named levels in dB, told on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            levels[name] = value;
            Console.WriteLine($"♪ {name} {value:0.0} dB");
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return levels.TryGetValue(name, out value);
        }
    }
}
