/*
 * Loads atlas textures for tk2d sprite collections at runtime and assigns each to the collection's
 * first material. The image bytes come from Resources/binaryatlases or, on Android, from the main
 * OBB expansion file. Permanent collections are recorded in a static list shared by all instances,
 * so they load once and survive this component. Other textures are destroyed in OnDestroy. On
 * resume, all listed textures are destroyed and Start reloads them. isDoneLoading turns true once
 * Start or AddLoad has finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class tk2dTextureLoader : MonoBehaviour {
	private bool doneLoading = false;
	public List<tk2dSpriteCollectionData> collectionsToLoad;
	public List<tk2dSpriteCollectionData> permanentCollections;
	public List<tk2dSpriteCollectionData> readableCollections;
	private static List<tk2dSpriteCollectionData> loadedPermanents;
	private bool initialized;
	
	/// <summary>
	/// Collections whose material already has a texture are dropped from the lists. Start then
	/// loads only the missing ones, and OnDestroy does not destroy textures this instance did not
	/// load.
	/// </summary>
	void Awake () {
		ClearAlreadyLoaded(permanentCollections);
		ClearAlreadyLoaded(readableCollections);
		ClearAlreadyLoaded(collectionsToLoad);
	}
	
	// Use this for initialization
	void Start () {
		if (loadedPermanents == null) {
			loadedPermanents = new List<tk2dSpriteCollectionData>();
		}
		
		foreach (tk2dSpriteCollectionData collection in collectionsToLoad) {
			// Non-permanent collections are loaded unless already held as permanent.
			// LoadForCollection also skips any whose material still has a texture.
			if (!loadedPermanents.Contains(collection)) {
				LoadForCollection(collection);
			}
		}
		foreach (tk2dSpriteCollectionData collection in permanentCollections) {
			if (!loadedPermanents.Contains(collection)) {
				loadedPermanents.Add(collection);
				LoadForCollection(collection);
			}
		}
		doneLoading = true;
		initialized = true;
	}

	void ClearAlreadyLoaded (List<tk2dSpriteCollectionData> list) {
		for (int i=list.Count-1; i>=0; i--) {
			if (list[i].materials[0].mainTexture!=null) {
				list.RemoveAt(i);
			}
		}
	}

	void OnApplicationPause (bool pause) {

		Debug.Log("checking model " + SystemInfo.deviceModel);
		if( SystemInfo.deviceModel.ToLower().Contains("kindle"))
		{
			Debug.Log("aborting reload");
			return;
		}

		// On resume, every texture is destroyed and reloaded. The permanents are moved back into
		// permanentCollections and the static list is emptied, so Start re-adds and reloads them.
		if (!pause) {
			if (!initialized)
				return;
			doneLoading = false;
			if (loadedPermanents == null) {
				loadedPermanents = new List<tk2dSpriteCollectionData>();
			}
			permanentCollections.AddRange(loadedPermanents);
			loadedPermanents.Clear();

			Debug.Log("OnApplicationPause clearing");
			Action<tk2dSpriteCollectionData> release = c => { UnityEngine.Object.Destroy(c.materials[0].mainTexture); c.materials[0].mainTexture = null; };
			permanentCollections.ForEach(release);
			readableCollections.ForEach(release);
			collectionsToLoad.ForEach(release);
			Start();
		}
	}

	private void CreateCollections () {
		// The three lists are created together, and only when readableCollections is missing, so
		// AddLoad works on a loader whose lists were never assigned.
		if (readableCollections == null) {
			readableCollections = new List<tk2dSpriteCollectionData>();
			permanentCollections = new List<tk2dSpriteCollectionData>();
			collectionsToLoad = new List<tk2dSpriteCollectionData>();
		}
	}

	/// <summary>
	/// Collections added this way stay CPU-readable, because LoadForCollection skips the GPU-only
	/// Apply for anything in readableCollections.
	/// </summary>
	public void AddLoad (tk2dSpriteCollectionData collection, bool keepEditable) {
		if (collection != null) {
			CreateCollections();
			readableCollections.Add(collection);
			
			doneLoading = false;
			LoadForCollection(collection);
			doneLoading = true;
		}
	}

	public void AddLoad (tk2dSpriteCollectionData collection) {
		if (collection == null)
			return;
		
		CreateCollections();
		collectionsToLoad.Add(collection);
		
		doneLoading = false;
		LoadForCollection(collection);
		doneLoading = true;
	}
	
	void LoadForCollection (tk2dSpriteCollectionData collection) {
		Material material = collection.materials[0];
		if (material.mainTexture!=null) {
			Debug.Log("collection already loaded " + collection.name);
			return;
		}
		
		// try loading from Resources path
		string loadPath = "binaryatlases/" + collection.spriteCollectionName;
		
		Debug.Log("loading " + loadPath);
		TextAsset atlasFile = Resources.Load(loadPath, typeof(TextAsset)) as TextAsset;
		
		byte[] data;
		if (atlasFile!=null) {
			data = atlasFile.bytes;
		} else {
			if (PlatformChecker.GetPlatform() == DeploymentPlatform.Android) {
				string obbFilePath = "jar:file://" + GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()) + "!/" + collection.spriteCollectionName + ".bytes";
				Debug.Log("loading obb collection: " + obbFilePath);
				WWW www = new WWW(obbFilePath);
				// The bytes are read once the request is done.
				while (!www.isDone) { }
				data = www.bytes;
			} else {
				data = new byte[0];
			}
		}
		
		// LoadImage replaces the 1x1 size with the size of the decoded PNG or JPEG image.
		Texture2D newTexture = new Texture2D (1, 1, TextureFormat.ARGB32, false);
		newTexture.LoadImage(data);
		if (!readableCollections.Contains(collection)) {
			// Apply with makeNoLongerReadable true uploads the pixels and frees the CPU copy, so
			// pixel reads on this texture fail afterwards.
			newTexture.Apply(false, true); // GPU only
		}
		Debug.Log("loaded " + newTexture.width + "x" + newTexture.height);
		
		// Offset and scale are saved before SetTexture and written back after it, so the
		// material's tiling stays unchanged.
		Vector2 mainTextureOffset = material.mainTextureOffset;
		Vector2 mainTextureScale = material.mainTextureScale;
		
		material.SetTexture("_MainTex", newTexture);
		collection.materials[0].mainTextureOffset = mainTextureOffset;
		collection.materials[0].mainTextureScale = mainTextureScale;
		
		collection.textures = new Texture[0];

		// References are dropped before the forced collection, so the atlas file's byte data can
		// be reclaimed.
		atlasFile = null;
		newTexture = null;
		System.GC.Collect();
	}
	
	public bool isDoneLoading () {
		return doneLoading;
	}
	
	void Update () { 
	}

	void OnDestroy() {
		// This runs only in play mode, since the component also executes in the editor. Permanent
		// collections keep their textures.
		if (!Application.isPlaying)
			return;

		foreach (tk2dSpriteCollectionData collection in collectionsToLoad) {
			if (!loadedPermanents.Contains(collection)) {
				UnityEngine.Object.Destroy(collection.materials[0].mainTexture);
			}
		}
	}
}
