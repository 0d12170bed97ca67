/*
 * Paging metadata for a result page: its position, its size, the total count and whether more
 * records follow. HasNextPage compares Total with the rows covered so far. With Total 45 and
 * PageSize 20, PageIndex 2 gives 45 > 40, which is true, while PageIndex 3 gives 45 > 60, which is
 * false.
 */
namespace MileZo.ComponentModels
{
    [System.Serializable]
    public class Paging
    {
        /// <summary>
        /// 当前页
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// The backing field starts at 0. Only assignments are clamped, so setting 0 or -3 stores
        /// 1.
        /// </summary>
        public int PageIndex
        {
            get => _pageIndex;
            set => _pageIndex = (value <= 0) ? 1 : value;
        }

        /// <summary>
        /// 总数
        /// </summary>
        public int Total { set; get; }


        /// <summary>
        /// 一页多少行
        /// </summary>
        public int PageSize { set; get; }

        /// <summary>
        /// 是否有下页
        /// </summary>
        public bool HasNextPage => Total > PageIndex * PageSize;
    }
}
