namespace Example
{
    /// <summary>
    /// Each game's scene, one public static method a game, named after it (Games/*.cs).
    /// </summary>
    public static partial class Games
    {
    }
}
