/*
 * Persists GameManager.Instance.SaveGame with BinaryFormatter to savegame.gd under
 * Application.persistentDataPath. Save overwrites the file. Load replaces the in-memory save only
 * when the file exists and deserialises. Reset deletes the file and leaves the in-memory save
 * untouched.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using Assets.GameBase;

public static class SaveLoadManager
{
    private const string fileName = "savegame.gd";

    public static void Save()
    {
        var filePath = GetFilePath();
        var bf = new BinaryFormatter();
        // File.Create truncates any existing save.
        var file = File.Create(filePath);
        bf.Serialize(file, GameManager.Instance.SaveGame);
        file.Close();
    }

    public static void Load()
    {
        var filePath = GetFilePath();
        Debug.LogFormat("Loading savegame from {0}", filePath);
        if (File.Exists(filePath))
        {
            var bf = new BinaryFormatter();
            var file = File.Open(filePath, FileMode.Open);
            try
            {
                var saveGame = (SaveGame)bf.Deserialize(file);
                GameManager.Instance.SaveGame = saveGame;
            }
            catch (Exception e)
            {
                // A corrupt or incompatible file is logged, and the current SaveGame stays in
                // place.
                Debug.LogWarningFormat("Could not load SaveGame file: {0}", e.Message);
            }

            // Closing after the catch releases the handle whether or not deserialisation
            // succeeded.
            file.Close();
        }
    }

    public static void Reset()
    {
        var filePath = GetFilePath();
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }

    private static string GetFilePath()
    {
        // Path.Combine inserts the platform's separator between the folder and the file name.
        return Path.Combine(Application.persistentDataPath, fileName);
    }
}
