/*
 * Fetches cross-promotion data from a game server. It builds a query from the game id, platform
 * and device model, language, version, a stored device uuid and the last session time, downloads
 * an XML answer and parses it into links, a per-language text table and an icon URL. Parsing
 * starts the icon download; an image larger than 2000 bytes becomes the promotional texture and
 * sets hasLoaded, which screen code polls. Links are also saved to PlayerPrefs for buttons in
 * other scenes. The download starts from Awake when a screenPromotionScript exists, or from
 * CheckInit.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class CrossPromotionScript : MonoBehaviour 
{
	public string bundleVersion = string.Empty;
	public int gameId;
	public string urlImage;
	public bool hasLoaded = false;
	private string urlLinkFullVersion = string.Empty;
	private string urlLink;
	private string mailurl = string.Empty;
	private string facebooklikeurl = string.Empty;
	private string reviewUsLink = string.Empty;
	private string XmlText = string.Empty;
	private string errorInfo;
	private Texture2D texture;
	/// <summary>
	/// Platform name and device model, set in Init; spaces are removed when it goes into the URL.
	/// </summary>
	private static string pid = string.Empty;
	/// <summary>
	/// Static, so all instances share it. It is read from PlayerPrefs, where an unset key gives an
	/// empty string, and the server's &lt;uuid&gt; answer replaces it.
	/// </summary>
	private static string uuid;
	private static bool sendAckUuid = false;
	private Dictionary<SystemLanguage, string> customTextDictionary = new Dictionary<SystemLanguage, string>();
	
	/// <summary>
	/// Counts retries after a texture answer of 2000 bytes or less and is checked against
	/// textureRedownloadsLimit before each retry.
	/// </summary>
	private int textureRedownloads;
	private const int textureRedownloadsLimit = 3;
	
	private float xmlDataDownloadTime;
	private float textureDownloadTime;
	private int requestTimes = 0;

	//First Time Play Game
	private bool firstload = true;
	
	/// <summary>
	/// A copy that finds any other CrossPromotionScript destroys itself; otherwise it is kept
	/// across scene loads. Awake runs before Start, so the copy's request may already have begun.
	/// </summary>
	void Start (){
		CrossPromotionScript[] scripts = (CrossPromotionScript[]) FindObjectsOfType(typeof(CrossPromotionScript));
		
		if(scripts.Length>1){
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
		}
	}
	
	void Awake()
	{
		// The download starts here only when a screenPromotionScript is in the scene; otherwise
		// CheckInit starts it.
		if(FindObjectOfType(typeof(screenPromotionScript)) != null) 
		{
			Debug.Log("Init!!!!!");
			Init();
		} 
		else 
		{
			Debug.Log("Not found Auto Play!!");
		}
	}
	
	private static string defaultUrl = "http://www.brightgames.example";
	
	public static string GetDefaultUrl(){
		return defaultUrl;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// pid and uuid are set before the URL is built because GetRequestUrlString reads both. The
	/// request is skipped once a texture exists, so a repeat call after loading does nothing.
	/// </summary>
	protected void Init()
	{
		bundleVersion = this.GetVersionFromResources();
		
		pid = this.GetPlatformString()+"_"+SystemInfo.deviceModel;
		Debug.Log("model:"+SystemInfo.deviceModel+" name:"+SystemInfo.deviceName);
		uuid = PlayerPrefs.GetString("uuid");
		Debug.Log("UUID: "+uuid);
		
		string finalHelperRequestUri = this.GetRequestUrlToNormalServer(false);
		
		Debug.Log("URL USED: "+finalHelperRequestUri);
		
		if(texture == null){
			WWW www = new WWW(finalHelperRequestUri);
			StartCoroutine(WaitForXMLData(www));
		}
	}
	
	/// <summary>
	/// Later pauses and quitting store Time.time cut to whole seconds, which the next request sends
	/// as sessiontime; for example, 125.7 is stored as 125.
	/// </summary>
	private void OnApplicationPause(){
		if(firstload){
			Debug.Log("First Load!");
			firstload = false;
		} else {
			PlayerPrefs.SetFloat("sessiontime",(int)Time.time);
		}
	}
	
	private void OnApplicationQuit(){
		PlayerPrefs.SetFloat("sessiontime",(int)Time.time);
	}
	
	private string GetRequestUrlToNormalServer(bool isAck){
		return this.GetRequestUrlString(false,isAck);
	}
	
	private string GetRequestUrlToTestServer(bool isAck){
		return this.GetRequestUrlString(true,isAck);
	}
	
	/// <summary>
	/// Builds the request URL. The uuid is appended only once assigned, ack only for
	/// acknowledgements, and sessiontime only once a session time has been saved. For example,
	/// "...gamePlay&amp;gid=3&amp;pid=android_Nexus5&amp;lang=English&amp;version=1.0" followed by
	/// "&amp;uuid=..." when known.
	/// </summary>
	private string GetRequestUrlString(bool isTestServer,bool isAck){
		string requestString = string.Empty;
		string firstUrlPart = "http://gt.gamehouse.example:8080/gameserver/Helper.action?gamePlay";
		
		if(isTestServer){
			firstUrlPart = "http://192.168.0.88:8080/gameserver/Helper.action?gamePlay";
		}
		
		string secondUrlPart = "&gid="+gameId.ToString();
		string thirdUrlPart = "&pid="+pid.Replace(" ",string.Empty);
		string fourthUrlPart = "&uuid="+uuid;
		string fifthUrlPart = "&sessiontime="+PlayerPrefs.GetFloat("sessiontime");
		string sixthUrlPart = "&lang="+Application.systemLanguage.ToString();
		string seventhUrlPart = "&ack=true";
		string eighthUrlPart = "&version="+bundleVersion;
		
		requestString = firstUrlPart + secondUrlPart + thirdUrlPart + sixthUrlPart + eighthUrlPart;
		
		if(!uuid.Equals(string.Empty)){
			requestString += fourthUrlPart;
		}
		
		if(isAck){
			requestString += seventhUrlPart;
		}
		
		// GetFloat gives 0 for a missing key, so zero means no session time was saved and the
		// parameter is left out.
		if(PlayerPrefs.GetFloat("sessiontime")!=0){
			requestString += fifthUrlPart;
		}
		
		// EscapeUriString encodes characters such as spaces but keeps ?, & and =, so the
		// parameters stay separate.
		requestString = System.Uri.EscapeUriString(requestString);
		
		return requestString;
	}
	
	/// <summary>
	/// Restarts the request against a server the caller names. sIp gets the fixed Helper path, and
	/// gId and pId are used as given. Clearing the texture first makes the request always run.
	/// </summary>
	public void CheckInit(string gId, string pId, string sIp)
	{
		texture = null;
		bundleVersion = this.GetVersionFromResources();
		uuid = PlayerPrefs.GetString("uuid");
		Debug.Log("UUID: "+uuid);
		sIp+="/gameserver/Helper.action?gamePlay";
		string finalHelperRequestUri = this.GetRequestUrl(gId,pId,sIp);
		Debug.Log("URL USED: "+finalHelperRequestUri);
		
		if(texture == null)
		{
			WWW www = new WWW(finalHelperRequestUri);
			StartCoroutine(WaitForXMLData(www));
		}
	}
	
	/// <summary>
	/// Builds the same query as GetRequestUrlString, but without ack and without escaping.
	/// </summary>
	private string GetRequestUrl(string gId, string pId, string sIp){
		string requestString = string.Empty;
		string firstUrlPart = sIp;
		string secondUrlPart = "&gid="+gId;
		string thirdUrlPart = "&pid="+pId.Replace(" ",string.Empty);
		string fourthUrlPart = "&uuid="+uuid;
		string fifthUrlPart = "&sessiontime="+PlayerPrefs.GetFloat("sessiontime");
		string sixthUrlPart = "&lang="+Application.systemLanguage.ToString();
		string seventhUrlPart = "&ack=true";
		string eighthUrlPart = "&version="+bundleVersion;
		
		requestString = firstUrlPart + secondUrlPart + thirdUrlPart + sixthUrlPart + eighthUrlPart;
		
		if(!uuid.Equals(string.Empty)){
			requestString += fourthUrlPart;
		}
		
		if(PlayerPrefs.GetFloat("sessiontime")!=0){
			requestString += fifthUrlPart;
		}
		
		return requestString;
	}
	
	/// <summary>
	/// On success it records the time and sets errorInfo to "None" before parsing. XmlText is
	/// stored only after ParseXMLData returns, so a parse exception leaves it as it was. On failure
	/// only errorInfo changes.
	/// </summary>
	private IEnumerator WaitForXMLData(WWW www)
	{
		yield return www;
		
		if (www.error == null)
		{
			Debug.Log("XMLData Downloaded Successfully!");
			xmlDataDownloadTime = Time.time;
			errorInfo = "None";
			Debug.Log("XMLData Downloaded Time:"+xmlDataDownloadTime);
			ParseXMLData(www);
			XmlText = www.text;
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
			errorInfo = www.error;
		}
	}
	
	/// <summary>
	/// A network error ends the download without a retry, while a body of 2000 bytes or less is
	/// retried from urlImage. With the limit of 3, the retry count goes to 1, 2 and 3, and the
	/// fourth small answer stops it, so at most four downloads are made.
	/// </summary>
	private IEnumerator WaitForTexture(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			if(www.size>2000){
				Debug.Log("Texture Downloaded Successfully");
				
				requestTimes++;
				
				
				textureDownloadTime = Time.time;
				
				Debug.Log("Texture Downloaded Time:"+textureDownloadTime);

				// The 32 by 32 size is only a starting size; LoadImageIntoTexture resizes the
				// texture to the image.
				texture = new Texture2D(32, 32, TextureFormat.RGBA32, false);
				
				www.LoadImageIntoTexture(texture);
				
				// This is set only after texture holds the image, so code that polls hasLoaded can
				// read the texture at once.
				hasLoaded = true;
			} else {
				//If we cannot redownload exit the method or carry on with downloading again.
				if(this.AssertTextureRedownloadsReached()){
					Debug.Log("Texture cannot be redownloaded");
				} else {
					Debug.Log("Trying to redownload the texture");
					textureRedownloads = textureRedownloads + 1;
				
					www = new WWW(this.urlImage);
					StartCoroutine(WaitForTexture(www));
				}
			}
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	private bool AssertTextureRedownloadsReached(){
		bool result = false;
		
		if(textureRedownloads >= textureRedownloadsLimit){
			result = true;
		}
		
		return result;
	}
	
	public string getFullVersionUrl(){
		return this.urlLinkFullVersion;
	}
	
	public string GetPromotionalLink()
	{
		return urlLink;
	}
	
	public Texture2D GetPromotionalTexture()
	{
		return texture;
	}
	
	public string GetReviewUsLink()
	{
		return reviewUsLink;
	}
	
	public string GetXmlText()
	{
		return XmlText;
	}
	
	public string GetMailLink(){
		return mailurl;
	}
	
	public string GetFacebooklikeLink(){
		return facebooklikeurl;
	}
	
	public float GetXmlDownloadTime(){
		return this.xmlDataDownloadTime;
	}
	
	public float GetTextureDownloadTime(){
		return this.textureDownloadTime;
	}
	
	/// <summary>
	/// null before any XML answer, "None" after a successful one, or else the WWW error text.
	/// </summary>
	public string GetConnectionResult(){
		return this.errorInfo;
	}
	
	public int GetValidRequestTime(){
		return this.requestTimes;
	}
	
	/// <summary>
	/// Clears the parsed links, the loaded flag and the counter. The texture, urlLink, the text
	/// table and the retry count keep their values.
	/// </summary>
	public void SetVarToDefault(){
		bundleVersion = string.Empty;
		urlImage = string.Empty;
		hasLoaded = false;
		urlLinkFullVersion = string.Empty;
		mailurl = string.Empty;
		facebooklikeurl = string.Empty;
		reviewUsLink = string.Empty;
		XmlText = string.Empty;
		errorInfo = null;
		requestTimes = 0;
	}
	
	/// <summary>
	/// Expects &lt;games&gt; as the root. Its children give the uuid, the links and the text table,
	/// its &lt;game&gt; child gives iconUrl and url, and its &lt;gameself&gt; child gives the
	/// full-version url. A repeated tag overwrites the earlier one.
	/// </summary>
	private void ParseXMLData(WWW www)
	{
		string messageText = www.text;
		Debug.Log("XML: "+messageText);
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver set, LoadXml does not fetch external resources such as a DTD.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(messageText.Trim());
		
		XmlNode gamesNode = null;
		XmlNode gameNode = null;
		XmlNode fullVersionNode = null;
		
		for(int i = 0; i<xmlDoc.ChildNodes.Count; i++){
			if(xmlDoc.ChildNodes[i].Name == "games"){
				gamesNode = xmlDoc.ChildNodes[i];
			}
		}
		
		if(gamesNode!=null){
			for(int j = 0; j<gamesNode.ChildNodes.Count; j++){
				if(gamesNode.ChildNodes[j].Name == "game"){
					gameNode = gamesNode.ChildNodes[j];
				}
				if(gamesNode.ChildNodes[j].Name == "gameself"){
					fullVersionNode = gamesNode.ChildNodes[j];
				}
				// A uuid assigned by the server is stored so later requests identify this device; a
				// new one is acknowledged.
				if(gamesNode.ChildNodes[j].Name == "uuid"){
					sendAckUuid = gamesNode.ChildNodes[j].InnerText != uuid;
					uuid = gamesNode.ChildNodes[j].InnerText;
					PlayerPrefs.SetString("uuid",uuid);
					// This runs after uuid is replaced, so the acknowledgement URL carries the new
					// value.
					this.SendUuidAck();
				}
				if(gamesNode.ChildNodes[j].Name == "review"){
					Debug.Log("Review Us Link: "+gamesNode.ChildNodes[j].InnerText);
					// ReviewUsButtonBehaviour, SubscribeButtonBehaviour and LikeButton read these
					// PlayerPrefs keys in their Start.
					PlayerPrefs.SetString("reviewUsLink",gamesNode.ChildNodes[j].InnerText);
					reviewUsLink = gamesNode.ChildNodes[j].InnerText;
				}
				if(gamesNode.ChildNodes[j].Name == "mail"){
					Debug.Log("Mail Link: "+gamesNode.ChildNodes[j].InnerText);
					PlayerPrefs.SetString("subscribeLink",gamesNode.ChildNodes[j].InnerText);
					mailurl = gamesNode.ChildNodes[j].InnerText;
				}
				if(gamesNode.ChildNodes[j].Name == "facebooklike"){
					Debug.Log("Facebook like Link: "+gamesNode.ChildNodes[j].InnerText);
					PlayerPrefs.SetString("facebooklike",gamesNode.ChildNodes[j].InnerText);
					facebooklikeurl = gamesNode.ChildNodes[j].InnerText;
				}
				if(gamesNode.ChildNodes[j].Name == "facebooklikeapp"){
					Debug.Log("Facebook like App Link: "+gamesNode.ChildNodes[j].InnerText);
					PlayerPrefs.SetString("facebooklikeapp",gamesNode.ChildNodes[j].InnerText);
				}
				if(gamesNode.ChildNodes[j].Name == "dictionary"){
					// The whole table is replaced, so languages missing from this answer are
					// dropped.
					customTextDictionary = this.GetCustomTextDictionary(gamesNode.ChildNodes[j]);
				}
			}
		}
		
		if(gameNode!=null){
			for(int i = 0; i<gameNode.ChildNodes.Count; i++){
				if(gameNode.ChildNodes[i].Name == "iconUrl"){
					urlImage = gameNode.ChildNodes[i].InnerText;
				}
				if(gameNode.ChildNodes[i].Name == "url"){
					urlLink = gameNode.ChildNodes[i].InnerText;
				}
			}
		}
		if(fullVersionNode!=null){
			for(int i = 0; i<fullVersionNode.ChildNodes.Count; i++){
				if(fullVersionNode.ChildNodes[i].Name == "url"){
					urlLinkFullVersion = fullVersionNode.ChildNodes[i].InnerText;
				}
			}
		}
		
		Debug.Log("UrlImage: "+this.urlImage);
		Debug.Log("UrlLink: "+this.urlLink);
		Debug.Log("UrlFullVersionLink: "+this.urlLinkFullVersion);
		
		// The icon download starts even when no iconUrl came, using whatever urlImage held before.
		www = new WWW(urlImage);
		
		StartCoroutine(WaitForTexture(www));
	}
	
	private void SendUuidAck(){
		// sendAckUuid is set when the answer brings a new uuid and cleared here, so each new uuid
		// is acknowledged once.
		if(sendAckUuid){
			Debug.Log("Sending ACK for uuid "+uuid);
			//We now send the ACK
			sendAckUuid = false;
			string ackUrl = this.GetRequestUrlToNormalServer(true);
			
			// The request starts when the WWW is created; its answer is not read.
			WWW www = new WWW(ackUrl);
		}
	}
	
	/// <summary>
	/// Each entry must have at least three children: language name, locale and text. An entry with
	/// an unknown language name is skipped, and a repeated language makes Add throw.
	/// </summary>
	private Dictionary<SystemLanguage,string> GetCustomTextDictionary(XmlNode xmlDictionary){
		Dictionary<SystemLanguage,string> languageDictionary = new Dictionary<SystemLanguage,string>();
		
		if(xmlDictionary.HasChildNodes) {
			XmlNodeList keyValues = xmlDictionary.ChildNodes;
			
			foreach(XmlNode keyValue in keyValues){
				XmlNode key = keyValue.ChildNodes[0];
				XmlNode locale = keyValue.ChildNodes[1];
				XmlNode text = keyValue.ChildNodes[2];
				
				string languageString = key.InnerText;
				string localeString = locale.InnerText;
				string value = text.InnerText;
				
				// The name must match a SystemLanguage member exactly, including case: "English"
				// is kept and "english" is skipped.
				if(!System.Enum.IsDefined(typeof(SystemLanguage), languageString)) {
					continue;
				}
				SystemLanguage language = (SystemLanguage) System.Enum.Parse(typeof(SystemLanguage), languageString);
				
				languageDictionary.Add(language,value);
			}
		}
		
		return languageDictionary;
	}
	
	/// <summary>
	/// Returns an empty string for a language with no entry.
	/// </summary>
	public string GetCustomTextForLanguage(SystemLanguage language){
		string result = string.Empty;
		if(customTextDictionary.ContainsKey(language)){
			customTextDictionary.TryGetValue(language, out result);
		}
		return result;
	}
	
	private string GetVersionFromResources(){
		return PlatformChecker.GetVersion();
	}
	
	private string GetPlatformString(){
		return PlatformChecker.GetPlatform().ToString().ToLower();
	}
} // Clase
