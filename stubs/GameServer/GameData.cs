// Stand-in for the game server: the start values of a new player, taken from the same
// GameData_Client.bytes the patch web server gives the client (layout as fcDataLoader.LoadBinary
// reads it: int32 version, int32 sheet count; per sheet a name and its columns; per column a name, a
// type 1 int / 2 string / 3 float / 4 bool / 5 stringTrans, a count and the values; a string is an
// int32 char count and UTF-16LE text). Only GLOBAL rows are read, the rows every service uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public class StartData
    {
        public int DataVersion;
        public int Gold;
        public int Carat;
        public int HeroKey;
        public int DeckIndex;
        /// <summary>Character rows marked StartPlayer, in sheet order.</summary>
        public List<int> HeroKeys = new List<int>();
        /// <summary>Seconds for one point of energy / stamina to come back (OtherData EnergyTime, StaminaTime).</summary>
        public int EnergyTime;
        public int StaminaTime;
        /// <summary>Player level to its most energy and stamina (PlayerLevel Energy, Stamina).</summary>
        public Dictionary<int, int> MaxEnergy = new Dictionary<int, int>();
        public Dictionary<int, int> MaxStamina = new Dictionary<int, int>();
        /// <summary>Every sheet: its name to its columns, each column's values in row order.</summary>
        public Dictionary<string, Dictionary<string, List<object>>> Sheets;

        /// <summary>The GLOBAL rows of a sheet (all its rows where it has no Service column), a row as column name to value.</summary>
        public List<Dictionary<string, object>> Rows(string sheet)
        {
            var rows = new List<Dictionary<string, object>>();
            if (!Sheets.TryGetValue(sheet, out var columns) || !columns.TryGetValue("Key", out var keys))
                return rows;
            for (int row = 0; row < keys.Count; row++)
            {
                if (columns.TryGetValue("Service", out var service) && (string)service[row] != "GLOBAL")
                    continue;
                var values = new Dictionary<string, object>();
                foreach (var column in columns)
                    values[column.Key] = column.Value[row];
                rows.Add(values);
            }
            return rows;
        }

        /// <summary>The GLOBAL row of a sheet with this key, or null.</summary>
        public Dictionary<string, object> Row(string sheet, int key)
        {
            return Rows(sheet).Find(row => (int)row["Key"] == key);
        }

        /// <summary>An OtherData setting's Int1 (GLOBAL row of that name), or the fallback when the data has none.</summary>
        public int Setting(string name, int fallback = 0)
        {
            var row = Rows("OtherData").Find(r => (string)r["Name"] == name);
            return row != null ? (int)row["Int1"] : fallback;
        }

        public static StartData Load(string path)
        {
            var sheets = new Dictionary<string, Dictionary<string, List<object>>>();
            int version;
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                version = reader.ReadInt32();
                int sheetCount = reader.ReadInt32();
                for (int s = 0; s < sheetCount; s++)
                {
                    var columns = new Dictionary<string, List<object>>();
                    sheets[ReadString(reader)] = columns;
                    int columnCount = reader.ReadInt32();
                    for (int c = 0; c < columnCount; c++)
                    {
                        string name = ReadString(reader);
                        int type = reader.ReadInt32();
                        int count = reader.ReadInt32();
                        var values = new List<object>(count);
                        for (int i = 0; i < count; i++)
                        {
                            switch (type)
                            {
                                case 1: values.Add(reader.ReadInt32()); break;
                                case 3: values.Add(reader.ReadSingle()); break;
                                case 4: values.Add(reader.ReadBoolean()); break;
                                default: values.Add(ReadString(reader)); break;
                            }
                        }
                        columns[name] = values;
                    }
                }
            }

            StartData data = new StartData { DataVersion = version, Sheets = sheets };
            var other = sheets["OtherData"];
            for (int row = 0; row < other["Key"].Count; row++)
            {
                if ((string)other["Service"][row] != "GLOBAL")
                    continue;
                int value = (int)other["Int1"][row];
                switch ((string)other["Name"][row])
                {
                    case "StartGold": data.Gold = value; break;
                    case "StartCarat": data.Carat = value; break;
                    case "StartHeroKey": data.HeroKey = value; break;
                    case "StartDeckIndex": data.DeckIndex = value; break;
                    case "EnergyTime": data.EnergyTime = value; break;
                    case "StaminaTime": data.StaminaTime = value; break;
                }
            }
            var character = sheets["Character"];
            for (int row = 0; row < character["Key"].Count; row++)
            {
                if ((string)character["Service"][row] == "GLOBAL" && (bool)character["StartPlayer"][row])
                    data.HeroKeys.Add((int)character["Key"][row]);
            }
            var level = sheets["PlayerLevel"];
            for (int row = 0; row < level["Key"].Count; row++)
            {
                if ((string)level["Service"][row] != "GLOBAL")
                    continue;
                data.MaxEnergy[(int)level["Key"][row]] = (int)level["Energy"][row];
                data.MaxStamina[(int)level["Key"][row]] = (int)level["Stamina"][row];
            }
            return data;
        }

        static string ReadString(BinaryReader reader)
        {
            int chars = reader.ReadInt32();
            return Encoding.Unicode.GetString(reader.ReadBytes(chars * 2));
        }

        /// <summary>
        /// 003_IxlaBex/Data/GameData_Client.bytes, looked for from the working folder and from this
        /// program's folder upward.
        /// </summary>
        public static string FindDefault()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "003_IxlaBex", "Data", "GameData_Client.bytes");
                    if (File.Exists(path))
                        return path;
                }
            }
            return null;
        }
    }
}
