// Blank sound placeholders: one AudioClip for each name in AudioName, under the directory that
// BGMManager (Audio/BGM) or SEManager (Audio/SE) loads.
using System.Reflection;
using UnityEngine;

namespace Play
{
    public static class AudioResources
    {
        public static void Register()
        {
            foreach (var field in typeof(AudioName).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var name = (string)field.GetValue(null);
                string dir = name.StartsWith("BGM_") ? ResourcesDirectoryPath.AUDIO_BGM : ResourcesDirectoryPath.AUDIO_SE;
                EngineHost.RegisterResource(dir + "/" + name, () => new AudioClip { length = 1f });
            }
        }
    }
}
