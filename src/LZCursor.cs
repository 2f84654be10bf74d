/// <summary>
/// Cursor of the LZ inventory: shows the sprite of the item being dragged, or nothing when no item is.
/// Nothing reads the cursor back and nothing is drawn here, so it keeps no state.
/// </summary>
public static class LZCursor
{
    public static void Set(string _spriteName)
    {
    }

    public static void Clear()
    {
    }
}
