using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace belviren
{
    /// <summary>
    /// The game's tables and the player's data, read once from the data file GameData.json: each
    /// table of the file fills the field of the same name.
    /// </summary>
    public class DataManager : Singleton<DataManager>
    {
        public DataModeCareer dataModeCareer;
        public DataModeRegular dataModeRegular;
        public DataModeDaily dataModeDaily;
        public DataUpgrad dataUpgrad;
        public PartManager partManager = new PartManager();
        public DataCoolDown dataCoolDown;
        public DataVehcile dataVehcile;
        public DataCarInfo dataCarInfo;
        public DataPlayerInfo dataPlayerInfo;
        public DataAchievement dataAchievement;
        public string[] tips;

        public DataManager()
        {
            JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
            using (Stream stream = typeof(DataManager).Assembly.GetManifestResourceStream("GameData.json"))
            {
                foreach (JsonProperty table in JsonDocument.Parse(stream).RootElement.EnumerateObject())
                {
                    FieldInfo field = GetType().GetField(table.Name);
                    field.SetValue(this, table.Value.Deserialize(field.FieldType, options));
                }
            }
            dataVehcile.VehicleNow = dataCarInfo.carInfoNow.m_Vehicle = dataVehcile.getOneVehicle(dataCarInfo.carInfoNow.m_Vehicle_ID);
        }
    }

    public class DataModeOne
    {
        public string m_Mode_level;
        public int m_Mode_length;
    }

    public class DataModeCareer
    {
        public DataModeOne m_ModeCareerNow;
    }

    public class DataModeRegular
    {
        public DataModeOne m_ModeRegularEasy;
        public DataModeOne m_ModeRegularNormal;
        public DataModeOne m_ModeRegularHard;
    }

    public class DataModeDailyOne
    {
        public int m_Mode_Length;
    }

    public class DataModeDaily
    {
        public DataModeDailyOne m_ModeDailyNow;
    }

    public struct car_part_level
    {
        public string m_Vehicle_level;
        public string m_Part_name;
        public int m_Part_level;

        public car_part_level(string vehicleLevel, string partName, int partLevel)
        {
            m_Vehicle_level = vehicleLevel;
            m_Part_name = partName;
            m_Part_level = partLevel;
        }
    }

    public class DataUpgradOne
    {
        public string m_Vehicle_level;
        public string m_Part_name;
        public int m_Part_level;
        public int m_Price_cash;
    }

    /// <summary>One level of a part: its price and how long it takes to install, in seconds.</summary>
    public class onePart : DataUpgradOne
    {
        public int m_Instal_time;
    }

    /// <summary>
    /// The parts' levels, indexed by vehicle level, part name and level; partCount is how many
    /// levels a part has on a vehicle level.
    /// </summary>
    public class DataUpgrad : IJsonOnDeserialized
    {
        public onePart[] parts;
        [JsonIgnore] public Dictionary<KeyValuePair<string, string>, int> partCount = new Dictionary<KeyValuePair<string, string>, int>();
        [JsonIgnore] public Dictionary<car_part_level, DataUpgradOne> upgradInfo = new Dictionary<car_part_level, DataUpgradOne>();

        public void OnDeserialized()
        {
            foreach (onePart part in parts)
            {
                upgradInfo[new car_part_level(part.m_Vehicle_level, part.m_Part_name, part.m_Part_level)] = part;
                KeyValuePair<string, string> key = new KeyValuePair<string, string>(part.m_Vehicle_level, part.m_Part_name);
                partCount[key] = Math.Max(part.m_Part_level, partCount.GetValueOrDefault(key));
            }
        }
    }

    public class PartManager
    {
        public onePart getOnePart(string vehicleLevel, string partName, int partLevel)
        {
            return (onePart)DataManager.Instance.dataUpgrad.upgradInfo[new car_part_level(vehicleLevel, partName, partLevel)];
        }
    }

    public class DataCoolDownOne
    {
        public int m_Time;
        public int m_Gold;
    }

    /// <summary>The gold that finishes an install now: rows by rising m_Time, each the cost of a wait up to it.</summary>
    public class DataCoolDown
    {
        public DataCoolDownOne[] costs;

        public int GetCoolDownCost(int seconds)
        {
            foreach (DataCoolDownOne cost in costs)
            {
                if (seconds <= cost.m_Time)
                {
                    return cost.m_Gold;
                }
            }
            return costs[costs.Length - 1].m_Gold;
        }
    }

    public class DataVehicleOne
    {
        public string m_Vehicle_ID;
        public string m_Vehicle_level;
    }

    public class DataVehcile
    {
        public DataVehicleOne[] vehicles;
        public DataVehicleOne VehicleNow;

        public DataVehicleOne getOneVehicle(string id)
        {
            return Array.Find(vehicles, vehicle => vehicle.m_Vehicle_ID == id);
        }
    }

    /// <summary>The player's car: each part's level and its install start in ticks (0 for none).</summary>
    public class DataCarInfoOne
    {
        public string m_Vehicle_ID;
        public DataVehicleOne m_Vehicle;
        public int[] m_PartNow;
        public long[] m_PartTime;
        public float m_Damage;
    }

    public class DataCarInfo
    {
        public DataCarInfoOne carInfoNow;
    }

    /// <summary>
    /// A new player's start, from the data file; the fields with an Update method are saved in
    /// PlayerPrefs and read back from there.
    /// </summary>
    public class DataPlayerInfo : IJsonOnDeserialized
    {
        public int m_Player_cash;
        public int m_Player_gold;
        public bool m_IsFinishCourse;
        public int m_CourseIndex;
        public int m_RaceCount;
        public int m_Vehicle_Collection;
        /// <summary>When the sale ends, in ticks; 0 for no sale.</summary>
        public long m_LimitTime;
        /// <summary>Per day of the week: 0 not yet, 1 claimable, 2 claimed.</summary>
        public int[] m_PerDay_Reward_States;

        public void OnDeserialized()
        {
            m_IsFinishCourse = PlayerPrefs.GetInt("IsFinishCourse", m_IsFinishCourse ? 1 : 0) == 1;
            m_LimitTime = long.Parse(PlayerPrefs.GetString("LimitTime", m_LimitTime.ToString()));
            m_PerDay_Reward_States = Array.ConvertAll(PlayerPrefs.GetString("PerDay_Reward_States", string.Join(",", m_PerDay_Reward_States)).Split(','), int.Parse);
        }

        public void UpdatePerDay_Reward_State()
        {
            PlayerPrefs.SetString("PerDay_Reward_States", string.Join(",", m_PerDay_Reward_States));
        }

        public void UpdateLimitTime()
        {
            PlayerPrefs.SetString("LimitTime", m_LimitTime.ToString());
        }

        public void UpdateIsFinishCourse()
        {
            PlayerPrefs.SetInt("IsFinishCourse", m_IsFinishCourse ? 1 : 0);
        }
    }

    public class DataAchievementOne
    {
        public int m_Need_RaceCount;
        public bool m_IsGetReward;
    }

    public class DataAchievement
    {
        public DataAchievementOne[] achievements;
        public bool IsHaveFinishNoRward;

        /// <summary>An achievement is finished once the player has raced its number of races.</summary>
        public void GetAchievemnetGroupData()
        {
            IsHaveFinishNoRward = Array.Exists(achievements, achievement => !achievement.m_IsGetReward && DataManager.Instance.dataPlayerInfo.m_RaceCount >= achievement.m_Need_RaceCount);
        }
    }
}
