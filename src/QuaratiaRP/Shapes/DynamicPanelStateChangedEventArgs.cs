using System;

namespace QuaratiaRP.Shapes
{
    /// <summary>
    /// Provides data for an event that reports a change in the configuration of dynamic panel states.
    /// </summary>
    /// <typeparam name="TState">The type of the state.</typeparam>
    /// <seealso cref="EventArgs" />
    public class DynamicPanelStateChangedEventArgs<TState> : EventArgs where TState : XOFN.YOFg
    {
        /// <summary>Initializes a new instance of the <see cref="DynamicPanelStateChangedEventArgs{TState}"/> class.</summary>
        /// <param name="state">The <see cref="State"/>.</param>
        public DynamicPanelStateChangedEventArgs(TState state)
        {
            // The state is stored without a null check.
            State = state;
        }

        /// <summary>The new state of the dynamic panel.</summary>
        /// <value>An object that represents the new state.</value>
        public TState State { get; }

        /// <summary>
        /// Whether the change should be noted in the history.
        /// </summary>
        /// <value>Whether the change should be noted in the history.</value>
        public bool AffectsHistory { get; set; }
    }
}
