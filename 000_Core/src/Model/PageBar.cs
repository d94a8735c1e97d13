namespace Core.Model
{
    /// <summary>
    /// The list page's paging state, handed to the client-side pager.
    /// </summary>
    public class PageBar
    {
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public int ItemsCount { get; set; }
        public int SelectedIndex { get; set; }
    }
}
