// Stand-in for the host's SDK (VideoOS.Platform.Proxy): the event server can't be had here. The
// alarm client answers from the event log that the host example's event-server stand-in keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform.Proxy.Alarm;

namespace VideoOS.Platform.Proxy.AlarmClient
{
    public interface IAlarmClient
    {
        EventLine[] GetEventLines(int iStart, int iCount, EventFilter filter);
    }

    public class AlarmClientManager
    {
        /// <summary>
        /// The event server's log.
        /// </summary>
        public static readonly List<EventLine> EventLog = new List<EventLine>();

        /// <summary>
        /// The server id is ignored, and each call gives a new client over the shared in-process
        /// EventLog, where the SDK connects to that server's event server.
        /// </summary>
        public IAlarmClient GetAlarmClient(ServerId serverId)
        {
            return new AlarmClient();
        }

        private class AlarmClient : IAlarmClient
        {
            /// <summary>
            /// Applies every condition, then the orders, then skips iStart lines and takes iCount.
            /// </summary>
            public EventLine[] GetEventLines(int iStart, int iCount, EventFilter filter)
            {
                IEnumerable<EventLine> lines;
                lock (EventLog)
                {
                    lines = EventLog.ToList();
                }
                foreach (Condition condition in filter.Conditions ?? new Condition[0])
                {
                    lines = lines.Where(l => Matches(GetValue(l, condition.Target), condition)).ToList();
                }
                IOrderedEnumerable<EventLine> ordered = null;
                foreach (OrderBy order in filter.Orders ?? new OrderBy[0])
                {
                    Func<EventLine, object> key = l => GetValue(l, order.Target);
                    if (order.Order == Order.Descending)
                    {
                        ordered = ordered == null ? lines.OrderByDescending(key) : ordered.ThenByDescending(key);
                    }
                    else
                    {
                        ordered = ordered == null ? lines.OrderBy(key) : ordered.ThenBy(key);
                    }
                }
                return (ordered ?? lines).Skip(iStart).Take(iCount).ToArray();
            }

            private static object GetValue(EventLine line, Target target)
            {
                switch (target)
                {
                    case Target.EventMessage:
                        return line.Message;
                    case Target.CameraName:
                        return line.CameraName;
                    default:
                        return line.Timestamp.ToUniversalTime();
                }
            }

            private static bool Matches(object value, Condition condition)
            {
                object conditionValue = condition.Value is DateTime ? ((DateTime)condition.Value).ToUniversalTime() : condition.Value;
                if (condition.Operator == Operator.GreaterThan)
                {
                    return Comparer.Default.Compare(value, conditionValue) > 0;
                }
                return object.Equals(value, conditionValue);
            }
        }
    }
}

namespace VideoOS.Platform.Proxy.Alarm
{
    public class EventLine
    {
        public string Message { get; set; }
        public string CameraName { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class EventFilter
    {
        public Condition[] Conditions { get; set; }
        public OrderBy[] Orders { get; set; }
    }

    public class Condition
    {
        public Operator Operator { get; set; }
        public Target Target { get; set; }
        public object Value { get; set; }
    }

    public enum Operator
    {
        Equals,
        GreaterThan
    }

    public enum Target
    {
        EventMessage,
        CameraName,
        TimeBegin
    }

    public class OrderBy
    {
        public Order Order { get; set; }
        public Target Target { get; set; }
    }

    public enum Order
    {
        Ascending,
        Descending
    }
}
