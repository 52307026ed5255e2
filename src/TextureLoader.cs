using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TextureLoader : MonoBehaviour{
	
	public Material[] materialsToLoadAtStart;

	private List<Material> materialReallyLoaded = new List<Material>();
	/// <summary>
	/// Keyed by material name, so two materials sharing a name count as one load.
	/// </summary>
	private SortedDictionary<string, Material> loadedMaterials = new SortedDictionary<string, Material>();
	/// <summary>
	/// Pending expansion requests; Add throws if the same material is requested again before its
	/// request finishes.
	/// </summary>
	private Dictionary<Material, WWW> materialObbAtlasDictionary = new Dictionary<Material, WWW>();

	void Awake(){
		
		System.GC.Collect();
		
		loadBinaryAtlases(materialsToLoadAtStart);
		
	}
	
	void Update()
	{
		updateObbAtlases();
	}
	
	public void loadBinaryAtlases(Material material){
 
		// Already-loaded names are skipped; a material still waiting on the expansion file is not
		// yet in loadedMaterials.
		if(!assertMaterialLoaded(material)){
		
		setBinaryAtlasForMaterial(material);
			
		}
	}

	private void loadBinaryAtlases(Material[] materials){
		
		
		foreach(Material material in materials){

			if(!assertMaterialLoaded(material)){
				
				setBinaryAtlasForMaterial(material);
				
			}
		}

	}
	
	private bool assertMaterialLoaded(Material material){
	
		bool returnVal = false;
		if(loadedMaterials.ContainsKey(material.name))
		{
			returnVal = true;
		}
		
		return returnVal;
	}
	
	private void setBinaryAtlasForMaterial(Material material){
		
	
		TextAsset binaryTexture = Resources.Load("Binary Atlases/"+material.name, typeof(TextAsset)) as TextAsset;
		
		if(binaryTexture == null)
		{
			Debug.Log("Binary atlas does not exist: " + material.name);
			RequestObbAtlas(material);
		}
		else
		{
			byte[] textureBytes = binaryTexture.bytes;
			Texture2D texture2d = createTexture(textureBytes);
			setTextureForMaterial(material, texture2d);
		}
	}
	
	private void RequestObbAtlas(Material material){
		string expPath = "jar:file://" + GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath());
		string url = expPath + "!/" + material.name + ".bytes";
		Debug.Log("Requesting binary atlas from obb: " + url);
		WWW request = new WWW(url);
		materialObbAtlasDictionary.Add(material, request);
		
	}
	
	private void updateObbAtlases()
	{
		if(materialObbAtlasDictionary.Count > 0)
		{
			// Finished entries are removed after the loop, since changing a Dictionary during
			// foreach throws.
			List<Material> finishedMaterials = new List<Material>();
			foreach(KeyValuePair<Material, WWW> pair in materialObbAtlasDictionary)
			{	
				// A failed request leaves the material unloaded, so a later load asks again.
				if(pair.Value.isDone && pair.Value.error != null)
				{
					finishedMaterials.Add(pair.Key);
				}
				else if(pair.Value.isDone)
				{
					Debug.Log("Loading binary atlas from obb: " + pair.Key.name);
					byte[] textureBytes = pair.Value.bytes;
					Texture2D texture2d = createTexture(textureBytes);
					setTextureForMaterial(pair.Key, texture2d);
					finishedMaterials.Add(pair.Key);
					
				}
			}
			
			foreach(Material material in finishedMaterials)
			{
			
				materialObbAtlasDictionary.Remove(material);
			}
		}	
	}
	
	private Texture2D  createTexture(byte[] binaryTexture)
	{
		// The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded image.
		Texture2D texture2d = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		texture2d.LoadImage(binaryTexture);

		// No mipmaps, and the texture is made unreadable so its CPU-side copy is released.
		texture2d.Apply(false, true);
		System.GC.Collect();
		return texture2d;
	}
	
	private void setTextureForMaterial(Material material, Texture2D texture2d)
	{
		
		material.SetTexture("_MainTex", texture2d);
		
		// Recorded once per name; this also keeps the resume loop from changing
		// materialReallyLoaded while it iterates it.
		if(!loadedMaterials.ContainsKey(material.name))
		{
		
			loadedMaterials.Add(material.name, material);
			materialReallyLoaded.Add(material);
			
		}

	}

	void OnDestroy(){
		
		foreach(Material material in materialsToLoadAtStart)
		{
		
			Object.Destroy(material.mainTexture);
		}
		
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Runs on resume only, and reloads every material that received a texture; the old texture
		// is destroyed.
		if(pauseStatus == false)
		{
			foreach(Material material in materialReallyLoaded)
			{
				Object.Destroy(material.mainTexture);
				material.mainTexture = null;
				setBinaryAtlasForMaterial(material);
			}
		}
	}
	
}
