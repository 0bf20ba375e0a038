/*
 * Keeps saved progress counters and flags in one public static instance and writes or reads it as
 * XML in general.data under Unity's persistent data path. Unlock checks read these fields
 * directly.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class GeneralGameData
{
    /// <summary>
    /// Load replaces this reference, so code holding the old object won't see the loaded values.
    /// </summary>
    public static GeneralGameData Instance = new GeneralGameData();
    private const string FileName = "/general.data";

    #region Debug

    public const bool DebugUnlockAll = false;
    public const int DebugBoost = 1;

    #endregion

    #region Statistics

    public bool WonWorldCup;
    public bool WonMexicanCup;
    public int MinigamesPlayed;
    public int TwoPlayerMatchesPlayed;
    public int TotalMatchesPlayed;
    public int MaxGoalsScored;
    public int Field20XXMatchesPlayed;
    public int GoldenMatchesFinished;

    #endregion

    public void Save() 
	{
		var serializer = new XmlSerializer(typeof(GeneralGameData));
		var stream = File.Create(Application.persistentDataPath + FileName);
		// Serializes the static Instance rather than this object, and File.Create overwrites any
		// earlier save.
		serializer.Serialize(stream, Instance);
		stream.Close();
	}
	
	public void Load()
	{
		// With no save file, the in-memory data stays unchanged.
		if(File.Exists(Application.persistentDataPath + FileName))
		{
			var serializer = new XmlSerializer(typeof(GeneralGameData));
			var stream = File.Open(Application.persistentDataPath + FileName, FileMode.Open);
			try
			{
				// DTDs are refused and no resolver is set, so the XML can't pull in external
				// entities.
				var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				var reader = XmlReader.Create(stream, settings);
				Instance = (GeneralGameData)serializer.Deserialize(reader);
			}
			catch (InvalidOperationException)
			{
				// Unreadable saves keep the current data
			}
			stream.Close();
		}
	}



}
