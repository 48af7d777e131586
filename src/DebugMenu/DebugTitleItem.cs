#if DEBUG_MENU
namespace DebugMenu
{
    /// <summary>A page's title row.</summary>
    public class DebugTitleItem : DebugItem
    {
        public DebugTitleItem(string title, Menu owner) : base(title)
        {
            IsHeader = true;
        }
    }
}
#endif
