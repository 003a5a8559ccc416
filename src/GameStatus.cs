// The state of the game being started.
public class GameStatus
{
    public int currentLevel;
}
