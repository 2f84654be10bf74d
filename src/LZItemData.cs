/*
 * Holds the sprite name an LZItemSlot shows.
 */
using UnityEngine;

public class LZItemData
{
    public string spriteName;
}
