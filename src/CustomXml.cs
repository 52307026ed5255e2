/*
 * Plain data classes plus static readers that pull values out of XML strings with forward-only
 * XmlReader passes. The language and promotion readers jump to their root element, start a new
 * entry at each entry tag and write any later field tag into the most recent entry, while the big
 * promotion reader reads fields only inside each entry's subtree. These three readers start with a
 * null list and create it at the first entry tag. ReadElements instead flattens every element in
 * document order, and ReadSubstringFrom returns raw inner markup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class CustomXmlElement 
{
	public string Name;
	public string Value;
	
	public string InnerXml;
	
}

public class LanguageEntryElement
{
    public string Language;
    public string Key;
    public string Value;
}

public class PromotionElement
{
    public string Name;
    public string Image;
    public string Tag;
    public string Url;
	public string Release;
}

public class BigPromotionElement
{
    public string Name;
    public string Image;
    public string Tag;
    public string Headline;
    public string Url;
}

public class FullVersionUrl
{
	public string url;
}

public class XmlReaderHelper
{
	/// <summary>
	/// Returns one element per start tag in document order, each with only its name and text;
	/// whitespace and comments are skipped. A text node goes to the most recently started element
	/// even if it has already closed, so for &lt;a&gt;&lt;b&gt;x&lt;/b&gt;y&lt;/a&gt; element b
	/// ends with value y and a keeps an empty value.
	/// </summary>
	public static List<CustomXmlElement> ReadElements (string xmlString)
	{
		XmlReaderSettings settings = new XmlReaderSettings ();
		settings.IgnoreWhitespace = true;
		settings.IgnoreComments = true;

		List<CustomXmlElement> elements = new List<CustomXmlElement> ();
		
		using (XmlReader reader = XmlReader.Create (new StringReader (xmlString.Trim ()), settings)) {
			CustomXmlElement currentElement=new CustomXmlElement();
			
			while (reader.Read ()) {

				if (reader.NodeType == XmlNodeType.Element) {
					if (reader.IsStartElement ()) {
						// Value starts as an empty string, so elements without text never carry
						// null.
						CustomXmlElement element = CreateXmlElement (reader.Name, string.Empty);
						
						elements.Add (element);
						currentElement = element;
					}
				} else if (reader.NodeType == XmlNodeType.Text) {
						if (currentElement!= null){
							currentElement.Value = reader.Value;	
						}
				} else if (reader.NodeType == XmlNodeType.EndElement) {
				}
			}
		}

		return elements;
	}
	
	/// <summary>
	/// Moves to the first gameself element, then scans forward to the first url element after it
	/// and returns its text; the scan is not limited to gameself's children. Returns null when no
	/// url element follows.
	/// </summary>
	public static FullVersionUrl ReadFullVersionUrl (string xmlString)
	{
		FullVersionUrl urlObject = null;

		using (XmlReader reader = XmlReader.Create (new StringReader (xmlString.Trim ()))) {
			reader.ReadToFollowing ("gameself");
			
			while (reader.Read ()) {
				if (reader.NodeType == XmlNodeType.Element) {
					
					if (reader.IsStartElement ()) {
						
						if (reader.Name == "url") {
							urlObject = new FullVersionUrl ();
							urlObject.url = reader.ReadElementContentAsString ();			
							Debug.Log ("full version link: " + urlObject.url);
							break;
						}						
					}
				}
			}
		}

		return urlObject;
	}
	
	/// <summary>
	/// Builds one entry per languageEntry tag after the first dictionary element; each language,
	/// key or value tag fills whichever entry was started last.
	/// </summary>
	public static List<LanguageEntryElement> ReadLanguageEntries (string xmlString)
	{
		List<LanguageEntryElement> entries = null;

		using (XmlReader reader = XmlReader.Create (new StringReader (xmlString.Trim ()))) {
			reader.ReadToFollowing ("dictionary");
						
			// Index of the latest entry, -1 until the first languageEntry tag; two entries move it
			// to 0 and then 1.
			int entryCounter = -1;
			
			while (reader.Read ()) {
				if (reader.NodeType == XmlNodeType.Element) {
					
					if (reader.IsStartElement ()) {
						
						if (reader.Name == "languageEntry") {
							LanguageEntryElement entry = new LanguageEntryElement ();
							if (entries == null) {
								entries = new List<LanguageEntryElement> ();
							}
							entries.Add (entry);
							entryCounter++;
						}
						
						if (reader.Name == "language") {
							// ReadString leaves the reader on the end tag, so the next Read moves
							// on to the following node.
							string val = reader.ReadString ();
							entries [entryCounter].Language = val;
						}
						
						if (reader.Name == "key") {
							string val = reader.ReadString ();
							entries [entryCounter].Key = val;
						}
						
						if (reader.Name == "value") {
							string val = reader.ReadString ();
							entries [entryCounter].Value = val;
						}
					}
				}
			}
		}

		return entries;
	}

    /// <summary>
    /// Same pattern under the first promotions element: each promotion tag starts an entry, and
    /// name, image, tag, url and release tags fill the latest one. Field tags are matched anywhere
    /// after the root, so one placed after a promotion closes still lands in that promotion.
    /// </summary>
    public static List<PromotionElement> ReadPromotionEntries (string xmlString)
    {
        List<PromotionElement> entries = null;

        using (XmlReader reader = XmlReader.Create (new StringReader (xmlString.Trim ()))) {
            reader.ReadToFollowing ("promotions");
            
            int entryCounter = -1;
            
            while (reader.Read ()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (reader.IsStartElement ()) {
                        if (reader.Name == "promotion") {
                            PromotionElement entry = new PromotionElement ();
                            if (entries == null) {
                                entries = new List<PromotionElement> ();
                            }
                            entries.Add (entry);
                            entryCounter++;
                        }
                        if (reader.Name == "name") {
                            string val = reader.ReadString ();
                            entries [entryCounter].Name = val;
                        }
                        if (reader.Name == "image") {
                            string val = reader.ReadString ();
                            entries [entryCounter].Image = val;
                        }
                        if (reader.Name == "tag") {
                            string val = reader.ReadString ();
                            entries [entryCounter].Tag = val;
                        }
                        
                        if (reader.Name == "url") {
                            string val = reader.ReadString ();
                            entries [entryCounter].Url = val;
                        }
						
						if (reader.Name == "release") {
							string val = reader.ReadString ();
							entries[entryCounter].Release = val;
						}
                    }
                }
            }
        }
        
        return entries;
    }
    
    /// <summary>
    /// Under the first crosspromotion element, each bigpromotion tag starts an entry whose fields
    /// are read through a subtree reader, so only tags inside that entry can fill it.
    /// </summary>
    public static List<BigPromotionElement> ReadBigPromotionEntries (string xmlString)
    {
        List<BigPromotionElement> entries = null;

        using (XmlReader reader = XmlReader.Create (new StringReader (xmlString.Trim ()))) {
            reader.ReadToFollowing ("crosspromotion");
            
            int entryCounter = -1;
            
            while (reader.Read ()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (reader.IsStartElement ()) {
                        if (reader.Name == "bigpromotion") {
                            BigPromotionElement entry = new BigPromotionElement ();
                            if (entries == null) {
                                entries = new List<BigPromotionElement> ();
                            }
                            entries.Add (entry);
                            entryCounter++;
							
							// Once the subtree reader is disposed, the outer reader sits on the
							// bigpromotion end tag, so the outer loop resumes after this entry.
							using (XmlReader subReader = reader.ReadSubtree()) {
								while (subReader.Read()) {
					                if (subReader.NodeType == XmlNodeType.Element) {
                        				if (subReader.IsStartElement ()) {
											if (subReader.Name == "name") {
					                            // Content is read through the sub reader, which stops
					                            // on the end tag, so the next field is not skipped.
					                            string val = subReader.ReadString ();
					                            entries [entryCounter].Name = val;
					                        } else if(subReader.Name == "image") {
					                            string val = subReader.ReadString ();
					                            entries [entryCounter].Image = val;
					                        } else if(subReader.Name == "tag") {
					                            string val = subReader.ReadString ();
					                            entries [entryCounter].Tag = val;
					                        } else if(subReader.Name == "headline") {
					                            string val = subReader.ReadString ();
					                            entries [entryCounter].Headline = val;
					                        } else if(subReader.Name == "url") {
					                            string val = subReader.ReadString ();
					                            entries [entryCounter].Url = val;
					                        } 
										}
									}
								} 
							}
                        }
                    }
                }
            }
        }
        
        return entries;
    }
	
	
	/// <summary>
	/// Returns everything between the start and end tags of the first element named parentElement,
	/// child tags included, as one string without those outer tags.
	/// </summary>
	public static string ReadSubstringFrom(string xmlString, string parentElement) {
		string result;
		
		using (XmlReader reader = XmlReader.Create (new StringReader (xmlString.Trim ()))) {
			reader.ReadToFollowing (parentElement);
			result = reader.ReadInnerXml();
		}
			
		return result;
	}

	private static CustomXmlElement CreateXmlElement (string name, string value)
	{
		CustomXmlElement element = new CustomXmlElement ();

		element.Name = name;
		element.Value = value;

		return element;
	}
}
