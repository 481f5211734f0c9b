/*
 * Keeps a fixed ring of inactive prefab copies made up front. GetOne hands out the object at the
 * head slot and activates it. Destory deactivates a returned object and stores it at the end slot.
 * Both indices wrap modulo the pool size.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemPool {
	GameObject[] pool ;
	int head = 0 ;
	int end = 0 ;
	int size = 0 ;
	int count = 0 ;
	
	public ItemPool(UnityEngine.Object itemPrefab,int poolSize){
		pool = new GameObject[poolSize];
		for(int i = 0 ; i < poolSize ; i++){
			pool[i] = GameObject.Instantiate(itemPrefab)as GameObject ;
			pool[i].SetActiveRecursively(false);
		}
		head = 0 ;
		end = 0 ;
		size = poolSize ;
		count = poolSize ;
	}
	
	public int Count{
		get{
			return count ;
		}
	}
	
	/// <summary>
	/// An empty head slot means the ring has nothing left to hand out, so it returns null instead
	/// of creating an object.
	/// </summary>
	public GameObject GetOne(){
		GameObject obj = pool[head] ;
		if(obj == null){
			return null ;
		}
		pool[head] = null ;
		head = (head+1) % size ;
		count -- ;
		obj.SetActiveRecursively(true);
		return obj ;
	}
	
	public void Destory(GameObject go){
		if(go == null){
			return ;
		}
		go.SetActiveRecursively(false);
		pool[end] = go ;
		end = (end+1) % size ;
		count ++ ;
	}
}
