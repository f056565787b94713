namespace Broker.Common.Types
{
    /// <summary>
    /// Result of an operation: Success, or the Error that stopped it. A mutable struct, so
    /// default(Outcome) is a failure without an error text until Success or Error is set.
    /// </summary>
    public struct Outcome
    {
        public Outcome(bool success, string? error)
        {
            Success = success;
            Error = error;
        }

        public bool Success { get; set; }

        public string? Error { get; set; }

        public override string ToString() => Success ? nameof(Success) : $"Error: {Error}";
    }

    /// <summary>
    /// Result of an operation that yields a value: succeeds once a Result is set and no Error is.
    /// </summary>
    public struct Outcome<T>
    {
        public Outcome(T? result, string? error)
        {
            Result = result;
            Error = error;
        }

        public T? Result { get; set; }

        public string? Error { get; set; }

        public bool Success => Error is null && Result is not null;

        public override string ToString() => Success ? $"{nameof(Success)}: {Result}" : $"Error: {Error}";
    }
}
