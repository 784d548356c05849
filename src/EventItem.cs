using System.Collections.Generic;

// A row of a PVP league's prize or milestone list.
public class EventItem
{
	public string headerTitle;
	public string headerSubTitle;
	public string tailerTitle;
	public bool showStatus;
	public int targetVP;
	public List<EventSubItem> subItems;
}
