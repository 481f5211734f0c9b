/*
 * Maps item enum values to strings and back through an inspector-filled list of pairs. The list is
 * searched linearly and the first match wins. Unknown inputs log an error and return
 * ItemName.MaxItem or an empty string.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Pair{
	public ItemName item ;
	public string name;
}
public class ReadingModeHelper : MonoBehaviour {
	public Pair[] pairs ;
	
	public ItemName GetItemName(string name){
		for(int i = 0 ; i < pairs.Length ; i++){
			if(name == pairs[i].name){
				return pairs[i].item ;
			}
		}
		Debug.LogError("Item name error : "+name);
		return ItemName.MaxItem ;
	}
	
	public string GetName(ItemName name){
		for(int i = 0 ; i < pairs.Length ; i++){
			if(name == pairs[i].item){
				return pairs[i].name ;
			}
		}
		Debug.LogError("Item name error : "+name);
		return string.Empty ;
	}
}
