/*
 * Makes sure the Android expansion (OBB) file is present before loading the "main" scene.
 * Meanwhile it shows localized downloading or storage messages on its child tk2d text meshes. On
 * Google Play builds it configures GooglePlayDownloader in Awake, then checks the files in Start
 * and again on each resume. In the editor, testMode simulates these outcomes. The class inherits
 * the listener list of DispatchingMonoBehaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObbDownloader : DispatchingMonoBehaviour
{
	
	public enum TestMode {
		OBBPresent,
		OBBDownload,
		NoSDCard,
		OtherPlatform
	}
	
	/// <summary>
	/// Used only in the editor on non-Google Play builds; OtherPlatform turns the simulation off.
	/// </summary>
	public TestMode testMode = TestMode.OBBDownload;


	public string packageName = string.Empty;
	public int version = 1;
	public string LVLKey;
	
	private bool fakeDownloaded = false;

	private List<tk2dTextMesh> downloaderTextMeshes;

	/// <summary>
	/// Holds a snippet id until Awake replaces it with the localized text.
	/// </summary>
	private string downloadingText = "obbdownloading";
	private string storageText = "obbnoextstorage";

	
	// Use this for initialization
	void Awake ()
	{
		// OBBPresent starts the simulation as already downloaded.
		fakeDownloaded = testMode == TestMode.OBBPresent;

		LanguageManager.Load(Application.systemLanguage);

		downloadingText = LanguageManager.GetSnippet(downloadingText);
		storageText = LanguageManager.GetSnippet(storageText);
		
		if (PlatformChecker.GetPlatform() == DeploymentPlatform.GooglePlay)
		{
			GooglePlayDownloader.LVLKey = LVLKey;
			GooglePlayDownloader.obb_package = packageName;
			GooglePlayDownloader.obb_version = version;
			GooglePlayDownloader.Initialize();
		}
	}
	
	void Start()
	{
		// The meshes are collected in Start, so SetText and ToggleTextVisible need Start to have
		// run first.
		downloaderTextMeshes = new List<tk2dTextMesh>(GetComponentsInChildren<tk2dTextMesh>());

		if (PlatformChecker.GetPlatform() == DeploymentPlatform.GooglePlay)
		{
			ToggleTextVisible(NeedFinishDownload());
			FetchOBB();
		}
		
		else if (Application.isEditor && testMode != TestMode.OtherPlatform)
		{
			ToggleTextVisible(NeedFinishDownload());
			FakeFetchOBB();
		}
		else{
			ToggleTextVisible(false);
		}
	}
	
	void OnApplicationPause(bool pause) {
		// Rechecks the files each time the app resumes; once the file is present, this resume
		// check is what moves on to main.
		if(!pause && 
		   (PlatformChecker.GetPlatform() == DeploymentPlatform.GooglePlay)) {
			FetchOBB();
		}
	}
	
	
	
	
	public bool NeedFinishDownload()
	{
		if (PlatformChecker.GetPlatform() == DeploymentPlatform.GooglePlay)
		{
			string cachePath = GooglePlayDownloader.GetExpansionFilePath();
			string expPath = GooglePlayDownloader.GetMainOBBPath(cachePath);
			Debug.Log("Main OBB file path: " + expPath);
			// A null main OBB path means the file is not there yet.
			return expPath == null;
		
		}else if (Application.isEditor && testMode != TestMode.OtherPlatform)
		{
			return !fakeDownloaded;
		}else{
			return false;
		}
	}
	
	private void FakeComplete()
	{
		fakeDownloaded = true;
		ToggleTextVisible(false);
		LoadMain();
	}
	
	private void FakeFetchOBB()
	{
		switch (testMode)
		{	
			case TestMode.OBBDownload:
				SetText(downloadingText);
				
				// Clears any earlier pending FakeComplete, so only one fires, 3 s after the latest
				// call.
				CancelInvoke();
				
				Invoke("FakeComplete", 3);
				break;
			// No timer is set here, so the storage message stays on screen.
			case TestMode.NoSDCard:
				SetText(storageText);
				break;
		}
	}
	
	private void FetchOBB() {
		Debug.Log("Fetching OBB");
		Debug.Log("Key: " + GooglePlayDownloader.LVLKey);
		Debug.Log("package: " + GooglePlayDownloader.obb_package);
		Debug.Log("version: " + GooglePlayDownloader.obb_version);
		
		// A null expansion path is read as missing external storage, and it is checked before the
		// download state.
		if(SDCardMissing()) {
			SetText(storageText);
		} else if(NeedFinishDownload()) {
			SetText(downloadingText);
			
			GooglePlayDownloader.FetchOBB();
		} else {
			// completedBefore keeps repeated resumes from rerunning the completion step.
			if(!completedBefore) OBBComplete();
		}
	}
	
	bool SDCardMissing() 
	{
		string cachePath = GooglePlayDownloader.GetExpansionFilePath();
		Debug.Log("Expansion file path: " + cachePath);
		return cachePath == null;
	}
	
	private bool completedBefore;
	
	void OBBComplete() {
		completedBefore = true;
		
		ToggleTextVisible(false);
		
		LoadMain();
	}

	void ShowDonloadingText(){
		SetText(downloadingText);
	}

	void ShowStorageText(){
		SetText(storageText);
	}

	void SetText(string textToSet){
		foreach(tk2dTextMesh text in downloaderTextMeshes){
			text.text = textToSet;
			text.Commit();
		}
	}

	void ToggleTextVisible(bool textVisible) {
		downloaderTextMeshes.ForEach(delegate(tk2dTextMesh text) {
			text.renderer.enabled = textVisible;
		});
	}

	private bool isLoadingMain = false;
	void LoadMain(){
		// The guard keeps LoadLevel("main") from being issued twice.
		if (!isLoadingMain){
			isLoadingMain = true;
			Application.LoadLevel("main");
		}
	}
}
