// Stand-in for the EZ GUI plugin: a list item used as a button.
public class UIListButton : UIListItem
{
}
