/*
 * Writes the PlayerData held by PlayerDataManager to a binary file under
 * Application.persistentDataPath and reads it back. Save does nothing until the manager and its
 * data exist. Load returns null when the file is absent, which lets PlayerDataManager start a
 * fresh PlayerData. Deserialization goes through PlayerDataBinder, which refuses every type name
 * except PlayerData's.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

//数据存档类
public class DataHelper{

    public const string FILE_NAME = "/data";
	
    public static void Save () {
        if (PlayerDataManager.instance != null && PlayerDataManager.instance.playerData != null)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create replaces any earlier save in full.
            FileStream file = File.Create(Application.persistentDataPath + FILE_NAME);//游戏存储位置
            bf.Serialize(file, PlayerDataManager.instance.playerData);
            file.Close();

            Debug.Log("Save data...");
        }
	}

    public static PlayerData Load()
    {
        if (File.Exists(Application.persistentDataPath + FILE_NAME)) //游戏存储位置
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + FILE_NAME, FileMode.Open);
            PlayerData data;
            // The finally block closes the file even when Deserialize throws. The exception still
            // leaves Load, so a corrupt save reaches the caller rather than producing null.
            try
            {
                data = (PlayerData)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
            Debug.Log("Load data...");
            return data;
        }
        else
            return null;
    }

    //只允许存档中出现玩家数据类型
    private class PlayerDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The match uses the full type name alone and ignores assemblyName.
            if (typeName == typeof(PlayerData).FullName)
            {
                return typeof(PlayerData);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
