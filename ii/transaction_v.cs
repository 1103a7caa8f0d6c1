/// <summary>
/// Describes a void callback that takes one integer, commit_ii, the same shape as close_v.
/// </summary>
internal delegate void transaction_v(int commit_ii);
