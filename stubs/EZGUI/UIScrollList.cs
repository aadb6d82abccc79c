// Stand-in for EZ GUI's UIScrollList (no scrolling here): holds the items added to it and calls its method when one is tapped.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	List<UIListItem> m_Items;
	UIListItem m_Selected;

	List<UIListItem> Items
	{
		get
		{
			if (m_Items == null)
			{
				m_Items = new List<UIListItem>();
			}
			return m_Items;
		}
	}

	public UIListItem SelectedItem
	{
		get { return m_Selected; }
	}

	public void AddItem(UIListItem item)
	{
		if (item == null)
		{
			return;
		}
		if (item.m_List != null && item.m_List != this)
		{
			item.m_List.Items.Remove(item);
		}
		item.m_List = this;
		if (!Items.Contains(item))
		{
			Items.Add(item);
		}
		if (item.transform.parent != transform)
		{
			item.transform.parent = transform;
		}
		item.gameObject.SetActiveRecursively(true);
	}

	public void ClearList(bool destroy)
	{
		foreach (UIListItem item in Items)
		{
			if (item == null)
			{
				continue;
			}
			item.m_List = null;
			item.selected = false;
			if (destroy)
			{
				Destroy(item.gameObject);
			}
			else
			{
				item.transform.parent = null;
				item.gameObject.SetActiveRecursively(false);
			}
		}
		Items.Clear();
		m_Selected = null;
	}

	internal void Select(UIListItem item)
	{
		if (m_Selected != null && m_Selected != item)
		{
			m_Selected.selected = false;
		}
		m_Selected = item;
		item.selected = true;
		AutoSpriteControlBase.CallByName(scriptWithMethodToInvoke, methodToInvoke);
	}
}
