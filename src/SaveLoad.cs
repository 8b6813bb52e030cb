using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Static class dealing with saving and loading of games accordingly
/// <para> Uses BinaryFormatter with saved files as .gd in data </para> 
/// </summary>
public static class SaveLoad
{
	//The Game we save and load
	public static Game savedGame = new Game();
	
	//Save game
	public static void Save()
	{
		//Use the Binary Formatter, we could also use XMLFormatter
		BinaryFormatter bf = new BinaryFormatter();
		//Access a file to save in persistent data path so the file can be loaded in later sessions.
		//using closes the file even when Serialize throws
		using(FileStream file = File.Create(Application.persistentDataPath + "/savedGame.gd"))
		{
			//Serialize the chosen class into the file
			bf.Serialize(file, SaveLoad.savedGame);
			//Close our file to prevent further access
			file.Close();
		}
	}
	
	//Load the game
	public static void Load()
	{ 
		//Make sure our file actually exists so we dont run into an error, we will just load nothing if there is no file we can load
		if (File.Exists(Application.persistentDataPath + "/savedGame.gd"))
		{
			//Use the Binary Formatter, we could also use XMLFormatter
			BinaryFormatter bf = new BinaryFormatter();
			//Access our saved file; using closes it even when Deserialize throws
			using(FileStream file = File.Open(Application.persistentDataPath + "/savedGame.gd", FileMode.Open))
			{
				//Deserilize the data back into our class
				savedGame = (Game)bf.Deserialize(file); 
				//Close our file to prevent further access
				file.Close();
			}
		}
	}
}
