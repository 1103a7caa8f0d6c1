/// <summary>
/// Describes a void callback that takes one integer argument, commit_ii.
/// </summary>
internal delegate void close_v(int commit_ii);
