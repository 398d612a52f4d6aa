namespace GameEnumData
{
    /// <summary>
    /// Start while the round runs, End once it is won or lost.
    /// </summary>
    public enum GameState
    {
        Start,
        End
    }
}
