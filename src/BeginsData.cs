/*
 * Exposes one inventory container and one experience container through a static Instance that each
 * Awake sets.
 */
using UnityEngine;

public class BeginsData : SceneClass
{
	public static BeginsData Instance;

	public InventoryData _inventorData = new InventoryData();
	public ExpData _expData = new ExpData();

	void Awake()
	{
		base.Awake();
		Instance = this;
	}
}
