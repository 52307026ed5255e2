/*
 * Splits one comma-separated line into fields, removing carriage returns. A double-quoted field
 * that contained commas is rejoined and its quotes are stripped.
 */
using System;
using System.Collections.Generic;

public class SplitterUtil 
{
	public static string[] split(String content)
	{

		List<string>  data = new List<string>();
		char[] chars = {','};
		string[] res = content.Split(chars,StringSplitOptions.RemoveEmptyEntries);

		bool breakableElement = false;
		string element = "";

		foreach (string value in res) {
			string val = value.Replace("\r", string.Empty);
			// Example: a,"b,c",d splits into the pieces a, "b, c" and d. The two middle pieces are
			// joined back into the single field b,c.
			if(breakableElement)
			{
				if(val.EndsWith("\""))
				{
					element += "," + val.Substring(0,val.Length-1);
					data.Add(element);
					element = string.Empty;
					breakableElement = false;
				}
				else
				{
					element += "," + val;
				}
			}
			else
			{
				if(val.StartsWith("\"") && val.EndsWith("\""))
				{
					data.Add(val.Substring(1,val.Length-2));
				}
				else if(val.StartsWith("\"") && !val.EndsWith("\""))
				{
					breakableElement = true;
					element += val.Substring(1);
				}
				else
				{
					data.Add(val);
				}
			}
		}

		return data.ToArray();
	}
}
