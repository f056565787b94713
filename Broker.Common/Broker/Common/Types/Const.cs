using System;

namespace Broker.Common.Types
{
    public static class Const
    {
        /// <summary>
        /// An action that does nothing, e.g. an error handler that only ends a subscription quietly.
        /// </summary>
        public static Action EmptyAction() => () => { };

        public static Action<T> EmptyAction<T>() => _ => { };
    }
}
