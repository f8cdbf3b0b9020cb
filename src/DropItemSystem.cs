/*
 * Keeps two string lists in PlayerPrefs, all items and the selected items, each joined with |
 * under its own key; Load splits them back, and an unset or empty key gives a new empty list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DropItemSystem : MonoBehaviour
{
	public static DropItemSystem instance;

	void Awake()
	{
		instance = this;
	}

	public List<string> LoadDropItem()
	{
		return Load("DropItem");
	}

	public List<string> LoadSelectedDropItem()
	{
		return Load("SelectedDropItem");
	}

	public void SaveDropItem(List<string> items)
	{
		PlayerPrefs.SetString("DropItem", string.Join("|", items.ToArray()));
	}

	public void SaveSelectedDropItem(List<string> items)
	{
		PlayerPrefs.SetString("SelectedDropItem", string.Join("|", items.ToArray()));
	}

	private List<string> Load(string key)
	{
		string items = PlayerPrefs.GetString(key);
		// e.g. [a, b] is saved as "a|b" and read back as two items; a list holding only an empty
		// item also reads back empty.
		return items == "" ? new List<string>() : items.Split('|').ToList();
	}
}
