using UnityEngine;

// The Loading scene's controller: what the scene that asks for Loading hands on to the next one.
public class LoadingController : MonoBehaviour
{
    public static string targetSceneName;
    public static int paramInt;
    public static GameStatus gameStatus = new GameStatus();
}
