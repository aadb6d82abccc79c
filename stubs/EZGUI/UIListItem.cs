// Stand-in for EZ GUI's UIListItem (no touch input here): a tapped item becomes its list's selected item and the list calls its method.
public class UIListItem : UIButton
{
	public object Data;
	public bool selected;

	internal UIScrollList m_List;

	public override void Tap()
	{
		if (!CanTap())
		{
			return;
		}
		if (m_List == null)
		{
			Invoked();
			return;
		}
		m_List.Select(this);
	}
}
