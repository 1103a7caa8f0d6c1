/*
 * Holds fifteen shared static tables that map string keys to integer codes and are reachable
 * across the assembly without an instance. None is created here, so each field stays null until
 * other code assigns it.
 */
using System.Collections.Generic;

internal class LookupTables
{
	/// <summary>
	/// Reading a table before it is assigned throws NullReferenceException, and an indexer lookup
	/// with an absent key throws KeyNotFoundException.
	/// </summary>
	internal static Dictionary<string, int> ErrorCodes;

	internal static Dictionary<string, int> StatusCodes;

	internal static Dictionary<string, int> MessageCodes;

	internal static Dictionary<string, int> ResultCodes;

	internal static Dictionary<string, int> TokenCodes;

	internal static Dictionary<string, int> UserCodes;

	internal static Dictionary<string, int> ValueCodes;

	internal static Dictionary<string, int> WarningCodes;

	internal static Dictionary<string, int> ZoneCodes;

	internal static Dictionary<string, int> AliasCodes;

	internal static Dictionary<string, int> BlockCodes;

	internal static Dictionary<string, int> ActionCodes;

	internal static Dictionary<string, int> AddressCodes;

	internal static Dictionary<string, int> AgentCodes;

	internal static Dictionary<string, int> AuthCodes;
}
