/*
 * Keeps the best score in a static Data object and stores it as a single four-byte integer in the
 * persistent data folder.
 */
using UnityEngine;
using System.IO;

public class BounceControlScores {

	const string FileName = "/bouncecontrol.data";

	//
	// PUBLIC METHODS
	//

	public static BounceControlScoreData Data = new BounceControlScoreData();

	public static void Save(){
		using(BinaryWriter writer = new BinaryWriter(File.Create(Application.persistentDataPath + FileName))){
			writer.Write(Data.bestScore);
		}
	}

	public static void Load(){
		if(File.Exists(Application.persistentDataPath + FileName)){
			using(BinaryReader reader = new BinaryReader(File.Open(Application.persistentDataPath + FileName, FileMode.Open))){
				// Any other file length is ignored, and Data keeps its current value.
				if(reader.BaseStream.Length == sizeof(int)){
					Data = new BounceControlScoreData();
					Data.bestScore = reader.ReadInt32();
				}
			}
		}
	}
}
