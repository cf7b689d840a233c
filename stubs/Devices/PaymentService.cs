// Stand-in for the payment service (Alipay; not a real service): answers unpaid unless a test sets Answer to true.
using System;
using System.Collections.Generic;

namespace Devices
{
    public static class PaymentService
    {
        public struct Order
        {
            public int Id;
            public string Subject;
            public int Yuan;
            public bool Paid;
        }

        /// <summary>The answer to the next payments: false (unpaid) unless a test sets it.</summary>
        public static bool Answer;

        /// <summary>Raised for a paid order (a test may credit the game server here, as the payment provider would).</summary>
        public static event Action<Order> Paid;

        /// <summary>Every order asked for, in order.</summary>
        public static readonly List<Order> Orders = new List<Order>();

        /// <summary>Shows the pay sheet for the order; returns whether it was paid.</summary>
        public static bool Pay(int id, string subject, int yuan)
        {
            var order = new Order { Id = id, Subject = subject, Yuan = yuan, Paid = Answer };
            lock (Orders)
                Orders.Add(order);
            if (order.Paid)
                Paid?.Invoke(order);
            return order.Paid;
        }
    }
}
