using UnityEngine;
using System.Collections.Generic;

/**
 * Questa classe viene associata ad un gameObject in tutti i livelli e serve a gestire il caricamento degli oggetti
 * physical tra una missione e l'altra. Viene sfruttato il concetto di caching per ridurre il tempo e l'occupazione
 * di memoria.
 */

public class LevelCache : MonoBehaviour {
	
	public static LevelCache instance;
	
	// prendo gli array sotto la barra degli oggetti su unity
	public GameObject[] cachedObjects;
	// inizializzo la lista
	private List<GameObject> usedObjects =new List<GameObject>();
	
	void Awake() {
		instance=this;
	}
	
	public GameObject GetInstance(string shortName, string resourcePath)
	{
		return GetInstance(shortName, resourcePath, Vector3.zero, Quaternion.identity);
	}
	
	/**
	 * Metodo dell'oggetto LevelCache che permette di ottenere una determinata istanza della missione.
	 * Si basa su 2 parametri:
	 * 	- nome dell'oggetto
	 * 	- path relativo alla risorsa all'interno della cartella Resources
	 */
	public GameObject GetInstance(string shortName, string resourcePath, Vector3 position, Quaternion rotation)
	{
		for(int x=0; x!=cachedObjects.Length; ++x){
			if(usedObjects.IndexOf(cachedObjects[x])==-1 && cachedObjects[x].name.Equals(shortName)){
				usedObjects.Add(cachedObjects[x]);
				cachedObjects[x].transform.position = position;
				cachedObjects[x].transform.rotation = rotation;
				return cachedObjects[x];
			}
			
		}
		
		return (GameObject)Instantiate(Resources.Load(resourcePath), position, rotation);
	}
	
	/**
	 * Metodo dell'oggetto LevelCache che permette di ottenere una COPIA di una determinata istanza della missione.
	 * Si basa su 2 parametri:
	 * 	- nome dell'oggetto
	 * 	- path relativo alla risorsa all'interno della cartella Resources
	 */
	public GameObject GetCopy(string shortName, string resourcePath)
	{
		return GetCopy(shortName, resourcePath, Vector3.zero, Quaternion.identity);
	}

	/**
	 * Metodo dell'oggetto LevelCache che permette di ottenere una COPIA di una determinata istanza della missione.
	 * Si basa su 2 parametri:
	 * 	- nome dell'oggetto
	 * 	- path relativo alla risorsa all'interno della cartella Resources
	 */
	public GameObject GetCopy(string shortName, string resourcePath, Vector3 position, Quaternion rotation)
	{
		for(int x=0; x!=cachedObjects.Length; ++x){
			if(cachedObjects[x].name.Equals(shortName) && usedObjects.IndexOf(cachedObjects[x])==-1)
			{
				return (GameObject)Instantiate(cachedObjects[x], position, rotation);
			}
		}
		
		Object oResource=Resources.Load(resourcePath);
		if(oResource==null) Debug.LogError("resourcePath:" + resourcePath + " Non trovato!");
		
		return (GameObject)Instantiate(oResource, position, rotation);
	}
	
	/**
	 * Ottiene un oggetto dalla cache attraverso del nome dell'oggetto
	 * ritorna null se non c'è nella cache
	 */
	public GameObject GetPreInstalledControls(string shortName){
		for(int x=0; x!=cachedObjects.Length; ++x){
			if(cachedObjects[x].name.Equals(shortName) && usedObjects.IndexOf(cachedObjects[x])==-1){
				return cachedObjects[x];
			}
		}
		
		return null;
	}
	
}
