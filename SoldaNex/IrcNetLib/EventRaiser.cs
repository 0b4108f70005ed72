using System;
using System.Threading;

namespace IrcNetLib
{
    /// <summary>
    /// Raises events on the SynchronizationContext that was current when its owner was created:
    /// at once when the caller is already on it (or there is none), posted otherwise.
    /// </summary>
    internal class EventRaiser
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public void Raise<T>(object sender, EventHandler<T> handler, T args)
        {
            if (handler == null) return;
            if (_context == null || SynchronizationContext.Current == _context)
                handler(sender, args);
            else
                _context.Post(_ => handler(sender, args), null);
        }
    }
}
