public enum PurchaseState
{
    None,                   // Use for initial state.
    InProgress,             // Use when purchase item initiated.
    Successful,             // Use when purchase transaction is acknowledged successfully.
    Deferred,               // Use when transaction is marked as pending and approval is requested. Still not purchased.
    Failed,                 // Use when purchase transaction failed to receive or restore data.
    Cancelled,              // Use when transaction flow is interrupted by user.
    InvalidTransaction,     // Use when there is transaction issue. Configuration or network issue.
    ValidatedTransaction,   // Use when validating transaction.
}
