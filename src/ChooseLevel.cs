// Which chooser LevelManager shows: the main levels or the sub-levels of one parent level.
public enum ChooseLevel
{
    Main,
    SubLevel
}
