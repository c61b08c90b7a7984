public class IEventDispatcher : BaseForm
{
    public void K() { }
    public void K(ItemList<NavItem> items) { }
}
