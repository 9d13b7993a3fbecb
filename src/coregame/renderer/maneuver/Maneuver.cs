/*
 * Base class for animation steps that are driven once per frame. Activate records the start time,
 * runs Init and ticks once. Tick stores the current time and calls Execute. When Execute returns
 * true, each child is activated in that same frame, and any child that is not already done is
 * added to storage so it is ticked on later frames. Then, Fork and When* build a tree of children,
 * always hung on _tail, the last node of the chain so far.
 */
using System.Collections.Generic;
using coregame.renderer.maneuver.storage;

namespace coregame.renderer.maneuver
{
    /// <summary>
    /// Simple container adding Then and WhenAll/Any/Some logic
    /// WARNING: Never store the reference, otherwise will start executing at weird moment
    /// </summary>
    public abstract class Maneuver : IChainable, IExecutable
    {
        private double _activateTime;
        private double _currentTime;
        /// <summary>
        /// The node that later Then, Fork and When* calls attach to. It starts as this, and Then
        /// moves it to the end of the chained maneuver's own chain.
        /// </summary>
        private Maneuver _tail;

        protected List<Maneuver> Children = new List<Maneuver>();

        protected Maneuver()
        {
            _tail = this;
        }

        protected double ElapsedTime
        {
            get { return _currentTime - _activateTime; }
        }

        /// <summary>
        /// Init runs before the first Execute, so start values are read at activation time and not
        /// at construction time.
        /// </summary>
        public bool Activate(double time, IManeuverStorage storage)
        {
            _activateTime = time;
            Init();
            return Tick(time, storage);
        }

        public bool Tick(double time, IManeuverStorage storage)
        {
            _currentTime = time;
            var done = Execute();
            if (done)
            {
                foreach (var child in Children)
                {
                    // A child whose first Execute already returns true is never stored. Its own
                    // children are activated inside this call.
                    var childDone = child.Activate(time, storage);
                    if (!childDone)
                    {
                        storage.Add(child);
                    }
                }
                // The children are cleared after they are started, so a second completion, as
                // happens with a join, cannot start them again.
                Children.Clear();
            }
            return done;
        }

        protected virtual void Init()
        {
        }

        protected abstract bool Execute();

        /// <summary>
        /// Fork attaches the branches without moving _tail. A later Then therefore starts after the
        /// current tail, not after the forked branches.
        /// </summary>
        public IChainable Fork(params IChainable[] others)
        {
            foreach (var other in others)
            {
                _tail.Children.Add((Maneuver) other);
            }
            return this;
        }

        public IChainable Then(IChainable other)
        {
            _tail.Children.Add((Maneuver) other);
            // The tail jumps to the end of the other chain. In a.Then(b.Then(c)).Then(d), d runs
            // after c.
            _tail = ((Maneuver) other)._tail;
            return this;
        }

        public IChainable WhenAll(params IChainable[] others)
        {
            return WhenSome(others.Length, others);
        }

        public IChainable WhenAny(params IChainable[] others)
        {
            return WhenSome(1, others);
        }

        public IChainable WhenSome(int count, params IChainable[] others)
        {
            foreach (var other in others)
            {
                _tail.Children.Add((Maneuver) other);
            }
            // The join becomes the new tail, so whatever is chained next waits for the join.
            _tail = new JoinManeuver(count, others);
            return this;
        }

        /// <summary>
        /// Each branch gets this join chained to its end, so the join is activated once for every
        /// branch that finishes. For WhenAny with two branches, the counter starts at 1. The first
        /// branch to finish sets it to 0, so Execute returns true and the join's children start.
        /// The second branch sets it to -1 and finds no children left.
        /// </summary>
        private class JoinManeuver : Maneuver
        {
            private int _needActivated;

            public JoinManeuver(int count, params IChainable[] others)
            {
                foreach (IChainable other in others)
                {
                    other.Then(this);
                }
                _needActivated = count;
            }

            protected override void Init()
            {
                // Activate always calls Init, so this counts the branches that have finished.
                _needActivated--;
            }

            protected override bool Execute()
            {
                return _needActivated <= 0;
            }
        }
    }
}
