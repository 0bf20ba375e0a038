/*
 * Persists the best score as a single invariant-culture integer in a text file under
 * persistentDataPath. Load replaces Data only when the file exists and parses. Otherwise the
 * current value stays, which is zero at startup. Save always overwrites the whole file.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

namespace MiniGames.HeadControl
{
    [System.Serializable]
    public class HeadControlScoreData
    {
        public int bestScore;
    }

    public class HeadControlScores
    {
        /// <summary>
        /// The leading slash is needed because the name is appended directly to persistentDataPath.
        /// </summary>
        private const string FileName = "/kickups.data";

        public static HeadControlScoreData Data = new HeadControlScoreData();

        public static void Save()
        {
            File.WriteAllText(Application.persistentDataPath + FileName, Data.bestScore.ToString(CultureInfo.InvariantCulture));
        }
        
        public static void Load()
        {
            if (File.Exists(Application.persistentDataPath + FileName))
            {
                int bestScore;
                string content = File.ReadAllText(Application.persistentDataPath + FileName);
                if (int.TryParse(content, NumberStyles.Integer, CultureInfo.InvariantCulture, out bestScore))
                {
                    Data = new HeadControlScoreData();
                    Data.bestScore = bestScore;
                }
            }
        }
    }
}
