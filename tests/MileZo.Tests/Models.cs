/*
 * Two shapes of one order for the mapping and client tests: PascalCase with a DateTime, and
 * snake_case with created_at in Unix seconds.
 */
using System;

namespace MileZo.Tests
{
    public class Order
    {
        public int OrderId { get; set; }
        public decimal TotalPrice { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class SnakeOrder
    {
        public int order_id { get; set; }
        public decimal total_price { get; set; }
        public long created_at { get; set; }
    }
}
