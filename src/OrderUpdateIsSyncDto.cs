/*
 * Holds an order's Guid identifier and a nullable sync flag, with no behaviour.
 */
using System;

namespace GALREVAN.OrderService.Domain
{
    public class OrderUpdateIsSyncDto
    {
        public Guid Id { get; set; }
        public bool? IsSync { get; set; }
    }
}
