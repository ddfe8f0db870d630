using System;

namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Runs an action when disposed, once.
    /// </summary>
    public sealed class Disposable : IDisposable
    {
        /// <summary>
        /// The action, until it ran.
        /// </summary>
        private Action dispose;

        /// <summary>
        /// Initializes a new instance of the <see cref="Disposable"/> class.
        /// </summary>
        /// <param name="dispose">The action to run when disposed.</param>
        public Disposable(Action dispose)
        {
            this.dispose = dispose;
        }

        /// <summary>
        /// Runs the action, unless it ran.
        /// </summary>
        public void Dispose()
        {
            // Clearing the field before the call makes a repeated or reentrant Dispose find null,
            // so the action runs at most once, even if it throws.
            var action = this.dispose;
            this.dispose = null;
            if (action != null)
            {
                action();
            }
        }
    }
}
