using UnityEngine;

// The edition of the game. It stays lite: nothing in the project sets full.
public enum Version
{
    lite,
    full
}

public class LevelStart : MonoBehaviour
{
    public static Version version;
}
