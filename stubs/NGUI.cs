// Stand-in for NGUI, a third-party Unity asset that no registry serves: the two members that
// LevelManager uses. PlaySound writes a line to Host.lines instead of playing.
using System.Globalization;
using UnityEngine;

public static class NGUITools
{
    public static void PlaySound(AudioClip clip, float volume, float pitch)
    {
        Host.lines.Add(string.Format(CultureInfo.InvariantCulture, "sound {0} volume {1} pitch {2}", clip.name, volume, pitch));
    }
}

public class UILabel : MonoBehaviour
{
}
