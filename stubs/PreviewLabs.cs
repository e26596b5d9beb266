// Stand-in for the outside code PreviewLabs.PlayerPrefs: colours kept through UnityEngine.PlayerPrefs as four floats (key_r, key_g, key_b, key_a).
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        public static void SetColor(string key, Color value)
        {
            UnityEngine.PlayerPrefs.SetFloat(key + "_r", value.r);
            UnityEngine.PlayerPrefs.SetFloat(key + "_g", value.g);
            UnityEngine.PlayerPrefs.SetFloat(key + "_b", value.b);
            UnityEngine.PlayerPrefs.SetFloat(key + "_a", value.a);
        }

        public static Color GetColor(string key, Color defaultValue)
        {
            return new Color(
                UnityEngine.PlayerPrefs.GetFloat(key + "_r", defaultValue.r),
                UnityEngine.PlayerPrefs.GetFloat(key + "_g", defaultValue.g),
                UnityEngine.PlayerPrefs.GetFloat(key + "_b", defaultValue.b),
                UnityEngine.PlayerPrefs.GetFloat(key + "_a", defaultValue.a));
        }
    }
}
