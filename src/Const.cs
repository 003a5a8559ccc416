// PlayerPrefs keys.
public class Const
{
    /// <summary>
    /// Scene.Open writes KEY=VALUE arguments under these same texts, and the tests read them back.
    /// </summary>
    public const string KEY_TOTAL_COIN = "Total_Coin";
    public const string KEY_BOMB_CROSS = "Bomb_Cross";
    public const string KEY_BOMB_XX = "Bomb_XX";
    public const string KEY_BOMB_3H3V = "Bomb_3H3V";
}
