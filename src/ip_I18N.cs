using System;
using System.Collections.Generic;

/// <summary>
/// The game's texts by key, read from Resources/strings.txt by TK_Manager.
/// </summary>
[Serializable]
public class ip_I18N
{
	public Dictionary<string, string> strings = new Dictionary<string, string>();

	/// <summary>
	/// The text of key, or the key itself where there is none.
	/// </summary>
	public virtual string GetGlobalString(string key)
	{
		string text = null;
		return strings.TryGetValue(key, out text) ? text : key;
	}
}
