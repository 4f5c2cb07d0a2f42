/*
 * Asset holding the list of ItemData entries as one array.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Item Data Base")]
public class ItemDB : ScriptableObject {
	public ItemData[] data;
}
