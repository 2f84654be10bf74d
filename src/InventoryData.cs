/*
 * Plain container for a player's inventory. It keeps weapons, armor, items, characters and
 * character puzzle entries in separate lists, and each list starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InventoryData
{
    public List<Inventory_class.weapon> _weapon = new List<Inventory_class.weapon>();
    public List<Inventory_class.armor> _armor = new List<Inventory_class.armor>();
    public List<Inventory_class.item> _item = new List<Inventory_class.item>();
    public List<Inventory_class.character> _character = new List<Inventory_class.character>();
    public List<Inventory_class.character_puzzle> _character_puzzle = new List<Inventory_class.character_puzzle>();
}
