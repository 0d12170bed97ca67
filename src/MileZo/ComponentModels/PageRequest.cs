/*
 * Paging input that clamps values below 1: PageIndex becomes 1 and PageSize becomes 20, so a
 * PageSize of 0 gives 20.
 */
namespace MileZo.ComponentModels
{
    public class PageRequest
    {
        public int PageIndex { get => _pageIndex; set => _pageIndex = value < 1 ? 1 : value; }
        public int PageSize { get => _pageSize; set => _pageSize = value < 1 ? 20 : value; }

        private int _pageIndex = 1;
        private int _pageSize = 20;
    }
}
