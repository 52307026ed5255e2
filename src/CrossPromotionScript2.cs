using System.Xml;
using UnityEngine;

/// <summary>
/// The newer form of CrossPromotionScript, for the promo tile ScreenPromotionScript2: it asks the
/// game server when such a tile is in the scene, and gives the tile's texts by key.
/// </summary>
public class CrossPromotionScript2 : CrossPromotionScript
{
	/// <summary>
	/// The game id of the loaded cross-promotion object, or 0 when there is none.
	/// </summary>
	public new static int gameId {
		get {
			CrossPromotionScript script = (CrossPromotionScript)FindObjectOfType(typeof(CrossPromotionScript2));
			return script == null ? 0 : script.gameId;
		}
	}

	void Awake()
	{
		if (FindObjectOfType(typeof(ScreenPromotionScript2)) != null)
		{
			Init();
		}
	}

	/// <summary>
	/// The text of the given key in the server answer's entry for the language: each entry of the
	/// "dictionary" holds the language name first and the texts as elements named by their key.
	/// Returns an empty string when there is no such text.
	/// </summary>
	public static string GetCustomTextForLanguage(SystemLanguage language, string key)
	{
		CrossPromotionScript2 script = (CrossPromotionScript2)FindObjectOfType(typeof(CrossPromotionScript2));
		if (script == null || script.GetXmlText().Length == 0)
		{
			return string.Empty;
		}
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		document.LoadXml(script.GetXmlText().Trim());
		foreach (XmlNode entry in document.SelectNodes("/games/dictionary/*"))
		{
			if (entry.ChildNodes.Count > 0 && entry.ChildNodes[0].InnerText == language.ToString())
			{
				foreach (XmlNode text in entry.ChildNodes)
				{
					if (text.Name == key)
					{
						return text.InnerText;
					}
				}
			}
		}
		return string.Empty;
	}
}
