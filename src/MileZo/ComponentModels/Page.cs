/*
 * Serializable page of records paired with its Paging metadata.
 */
using System.Collections.Generic;

namespace MileZo.ComponentModels
{
    [System.Serializable]
    public class Page<T>
    {
        public Paging Paging { set; get; }

        public List<T>? Records { set; get; }
    }
}
