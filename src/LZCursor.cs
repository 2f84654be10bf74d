/// <summary>
/// Cursor of the LZ inventory: holds the sprite of the item being dragged, or null when nothing is.
/// </summary>
public static class LZCursor
{
    public static string spriteName;

    public static void Set(string _spriteName)
    {
        spriteName = _spriteName;
    }

    public static void Clear()
    {
        spriteName = null;
    }
}
