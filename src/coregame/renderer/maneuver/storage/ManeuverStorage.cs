using System;

namespace coregame.renderer.maneuver.storage
{
    /// <summary>
    /// Doubly linked list of running maneuvers, ticked in order every frame.
    /// </summary>
    public class ManeuverStorage : IManeuverStorage
    {
        private Node _cur;
        private Node _head;
        private Node _insertTarget;
        private bool _inTick;
        private Node _next;

        /*
         * Add child to storage
         */
        public void Add(IExecutable child)
        {
            // Children are inserted next to the maneuver being ticked, which only exists during
            // Tick.
            if (!_inTick)
            {
                throw new InvalidOperationException("Cannot add a child outside tick");
            }
            // New nodes go after the current one and earlier additions, before the saved next, so
            // this pass leaves them to the next frame: Activate has already ticked them in this one.
            var node = new Node {Next = _next, Prev = _insertTarget, Value = child};
            if (_next != null)
            {
                _next.Prev = node;
            }
            _insertTarget.Next = node;
            _insertTarget = node;
        }
        
        public void Tick(double time)
        {
            _inTick = true;
            _cur = _head;
            while (_cur != null)
            {
                // The next node is saved before ticking; removal clears the current node's links.
                _next = _cur.Next;
                _insertTarget = _cur;
                var done = _cur.Value.Tick(time, this);
                if (done)
                {
                    /*
                     * Remove!
                     */
                    if (_cur.Prev != null)
                    {
                        _cur.Prev.Next = _cur.Next;
                    }
                    else
                    {
                        _head = _cur.Next;
                    }
                    if (_cur.Next != null)
                    {
                        _cur.Next.Prev = _cur.Prev;
                    }
                    // Links are cleared so a finished node keeps no references into the list.
                    _cur.Prev = null;
                    _cur.Next = null;
                }
                _cur = _next;
            }
            _inTick = false;
        }

        /*
         * Add child to the head of list. Never removed.
         */
        public void AddSpecial(IExecutable child)
        {
            // Adding before the head means the current pass may not see it when called during
            // Tick.
            var node = new Node() {Next = _head, Value = child};
            if (_head != null)
            {
                _head.Prev = node;
            }
            _head = node;
        }

        private class Node
        {
            public Node Next;
            public Node Prev;
            public IExecutable Value;
        }
    }
}
