/*
 * Every property reads or writes PlayerPrefs on each access and keeps no copy of its own, so a
 * value is only as current as the store. A key that was never set reads as 0, false or, for the
 * time, "0". A compound update such as FreeGold += 5 costs one read and one write.
 */
using System;
using UnityEngine;

namespace belviren
{
    /// <summary>
    /// The player's local counters and flags, kept in PlayerPrefs.
    /// </summary>
    public class LocalDataManager : Singleton<LocalDataManager>
    {
        public int FreeGold
        {
            get { return PlayerPrefs.GetInt("FreeGold", 0); }
            set { PlayerPrefs.SetInt("FreeGold", value); }
        }

        public int ClickMoreGame
        {
            get { return PlayerPrefs.GetInt("ClickMoreGame", 0); }
            set { PlayerPrefs.SetInt("ClickMoreGame", value); }
        }

        /// <summary>When the daily bonus was last counted, in seconds since 1970.</summary>
        public long DailyBonusLocalTime
        {
            // PlayerPrefs holds no 64-bit integer, so the value goes through a string, and a
            // stored text that is not a whole number makes long.Parse throw.
            get { return long.Parse(PlayerPrefs.GetString("DailyBonusLocalTime", "0")); }
            set { PlayerPrefs.SetString("DailyBonusLocalTime", value.ToString()); }
        }

        public int UpgradeSpeedCount
        {
            get { return PlayerPrefs.GetInt("UpgradeSpeedCount", 0); }
            set { PlayerPrefs.SetInt("UpgradeSpeedCount", value); }
        }

        public int FixSpeedCount
        {
            get { return PlayerPrefs.GetInt("FixSpeedCount", 0); }
            set { PlayerPrefs.SetInt("FixSpeedCount", value); }
        }

        /// <summary>The remove-ads purchase; nothing here buys it.</summary>
        public bool IsNotNeedShowAds
        {
            // Only a stored 1 counts, so 0, a missing key or any other number reads as false.
            get { return PlayerPrefs.GetInt("IsNotNeedShowAds", 0) == 1; }
        }

        public int IsFinishRegularModeGuid
        {
            get { return PlayerPrefs.GetInt("IsFinishRegularModeGuid", 0); }
            set { PlayerPrefs.SetInt("IsFinishRegularModeGuid", value); }
        }

        public int IsFinishDailyModeGuid
        {
            get { return PlayerPrefs.GetInt("IsFinishDailyModeGuid", 0); }
            set { PlayerPrefs.SetInt("IsFinishDailyModeGuid", value); }
        }

        public int RaceCountAfterFinishCoursh
        {
            get { return PlayerPrefs.GetInt("RaceCountAfterFinishCoursh", 0); }
            set { PlayerPrefs.SetInt("RaceCountAfterFinishCoursh", value); }
        }

        /// <summary>Now, in ticks.</summary>
        public long UTCTime
        {
            // Ticks count 100-nanosecond steps from the year 1, not seconds since 1970 as
            // DailyBonusLocalTime does, so the two need converting before they are compared.
            get { return DateTime.UtcNow.Ticks; }
        }
    }
}
