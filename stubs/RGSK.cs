// Stand-in for the racing kit (namespace RGSK), which can't be had here. The race itself is the
// engine's and the player's part; this keeps only what the game's scripts read: the lap count, the
// ranks with their speed records, the race clock and best time, drift points and sounds.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RGSK
{
    public class RaceManager : MonoBehaviour
    {
        public static RaceManager instance;
        public int totalLaps;

        void Awake()
        {
            instance = this;
        }
    }

    public class RankManager : MonoBehaviour
    {
        public static RankManager instance;

        /// <summary>The racers in rank order, first place at index 0.</summary>
        public RacerRank[] racerRanks = new RacerRank[0];

        void Awake()
        {
            instance = this;
        }
    }

    public class RacerRank
    {
        public float speedRecord;
    }

    /// <summary>A racer's results; the clock runs from the scene's first frame until FinishRace.</summary>
    public class Statistics : MonoBehaviour
    {
        const string TimeFormat = @"mm\:ss\.fff";
        public int rank, lap;
        public string totalRaceTime = Format(0);
        public bool finishedRace;
        float raceTime;

        static string Format(float seconds) => TimeSpan.FromSeconds(seconds).ToString(TimeFormat);

        void Update()
        {
            if (!finishedRace)
            {
                raceTime += Time.deltaTime;
                totalRaceTime = Format(raceTime);
            }
        }

        public float GetTotalTime()
        {
            return raceTime;
        }

        /// <summary>Stops the clock and keeps the time as the scene's best if it is the first or faster.</summary>
        public void FinishRace()
        {
            finishedRace = true;
            string key = "BestTime" + SceneManager.GetActiveScene().name;
            string best = PlayerPrefs.GetString(key);
            if (best == "" || TimeSpan.ParseExact(best, TimeFormat, CultureInfo.InvariantCulture).TotalSeconds > TimeSpan.ParseExact(totalRaceTime, TimeFormat, CultureInfo.InvariantCulture).TotalSeconds)
            {
                PlayerPrefs.SetString(key, totalRaceTime);
                PlayerPrefs.Save();
            }
        }
    }

    public class DriftPointController : MonoBehaviour
    {
        public float totalDriftPoints, longestDrift;
    }

    public class SoundManager : MonoBehaviour
    {
        public static SoundManager instance;
        public AudioSource[] sounds = new AudioSource[0];

        void Awake()
        {
            instance = this;
        }

        public void PlaySound(string soundName, bool oneShot)
        {
            sounds.FirstOrDefault(s => s.name == soundName)?.Play();
        }
    }
}
