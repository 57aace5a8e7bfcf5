/*
 * Keeps the game's saved progress in one SQLite file. tblScore rows hold the level, coin and
 * setting values as strings, and tblStar rows hold a star and score value per level. Each method
 * opens its own connection to DB_PATH and disposes it before returning, so no connection is shared
 * between calls. CreateDatabase must run first on a fresh install: it creates both tables and
 * seeds the score row that the ID-based reads and updates look up. Updates fetch a row, change its
 * properties in memory, and write the whole row back inside a transaction.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;

using Android.OS;


namespace DBHelper
{
    public class DatabaseHelperClass
    {
         /// <summary>
         /// Static, so every instance and every method opens the same file.
         /// SpecialFolderOption.Create makes the Personal folder exist before the file name is
         /// appended.
         /// </summary>
         public static string DB_PATH = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create), "db.sqlite");

        SQLiteConnection dbConn;

        /// <summary>
        /// Does nothing when the file already exists, so calling it on every start leaves saved
        /// data untouched. Opening the connection creates the file, and then both tables are
        /// created.
        /// </summary>
        public void CreateDatabase()
        {
            if (!File.Exists(DB_PATH))
            {
                using (var db = new SQLiteConnection(DB_PATH))
                {
                    db.CreateTable<tblStar>();db.CreateTable<tblScore>();

                    // Seeds the first score row through a second instance that opens its own
                    // connection. On a new AutoIncrement table this row gets Id 1, the row that
                    // ReadLevelAndCoins, UpdateInfo and UpdateInfoFromServer use. It starts with
                    // Level "1", Language "-1" and every other value "0".
                    DatabaseHelperClass dbcon = new DatabaseHelperClass();
                    dbcon.Insert(new tblScore("1"));
                 }
            }
        }

        /// <summary>
        /// Returns the first tblStar whose Level matches levelNumber, or null when no row matches.
        /// </summary>
        public tblStar ReadLevelInfo(int levelNumber)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblStar>("select * from tblStar where Level =" + levelNumber).FirstOrDefault();
                return existingconact;
            }
        }

      
      

        /// <summary>
        /// Returns the score row with ID 1, the row seeded by CreateDatabase, or null if that row
        /// is absent.
        /// </summary>
        public tblScore ReadLevelAndCoins()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + 1).FirstOrDefault();
                return existingconact;
            }
        }

         /// <summary>
         /// Calls ToList before the connection is disposed, so the returned collection holds loaded
         /// rows and stays usable after the using block ends.
         /// </summary>
         public ObservableCollection<tblScore> ReadModeInformation()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                List<tblScore> myCollection = dbConn.Table<tblScore>().ToList<tblScore>();

                ObservableCollection<tblScore> OClist = new ObservableCollection<tblScore>(myCollection);

                return OClist;
            }
        }

        /// <summary>
        /// Changes only Level on the score row with this ID. An ID with no row is ignored without
        /// error.
        /// </summary>
        public void UpdateMainLevel(string levelNumber, int id)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingconact != null)
                {
                    existingconact.Level = levelNumber;

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload, but also replaces TotalCoin in the same single write.
        /// </summary>
        public void UpdateMainLevel(string levelNumber,int id, string totalCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingconact != null)
                {
                    existingconact.Level = levelNumber;
                    existingconact.TotalCoin = totalCoins;

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }

        public void UpdatePowerInfo(int power_number,int id,string updatedValue,string _totalCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingconact != null)
                {
                    // power_number picks the column that receives updatedValue: 0 Language, 1
                    // Launch, 2 Music, 3 Review, 4 Sound, 5 TotalCoin. Any other number changes
                    // nothing, but the row is still written back.
                    switch (power_number)
                    {
                        case 0:
                            existingconact.Language = updatedValue;
                            // For cases 0 to 4, _totalCoins is stored only on the row with id 2.
                            // For example, UpdatePowerInfo(2, 2, "3", "150") sets Music to "3" and
                            // TotalCoin to "150", while the same call with id 1 leaves TotalCoin
                            // as it was.
                            if(id == 2)
                            {
                                 existingconact.TotalCoin = _totalCoins;
                            }
                                
                            break;
                        case 1:
                            existingconact.Launch = updatedValue;
                            if (id == 2)
                            {
                                existingconact.TotalCoin = _totalCoins;
                            }
                            break;
                        case 2:
                            existingconact.Music = updatedValue;
                            if (id == 2)
                            {
                                existingconact.TotalCoin = _totalCoins;
                            }
                            break;
                        case 3:
                            existingconact.Review = updatedValue;
                            if (id == 2)
                            {
                                existingconact.TotalCoin = _totalCoins;
                            }
                            break;
                        case 4:
                            existingconact.Sound = updatedValue;
                            if (id == 2)
                            {
                                existingconact.TotalCoin = _totalCoins;
                            }
                            break;
                        case 5:
                            existingconact.TotalCoin = updatedValue;
                            break;
                    }

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }

        /// <summary>
        /// Always targets row 1. Its numbering differs from UpdatePowerInfo: here 0 means Sound
        /// rather than Language.
        /// </summary>
        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + 1).FirstOrDefault();
                if (existingconact != null)
                {
                    // The handled values are 0 Sound, 1 Music, 3 Review and 4 Launch. Any other
                    // value, 2 included, leaves every field as it was, but the row is still
                    // written back.
                    switch (infoToUpdate)
                    {
                        case 0:
                            existingconact.Sound = updatedValue;
                            break;
                        case 1:
                            existingconact.Music = updatedValue;
                            break;
                        case 3:
                            existingconact.Review = updatedValue;
                            break;
                        case 4:
                            existingconact.Launch = updatedValue;
                            break;
                    }

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }


        public ObservableCollection<tblStar> ReadLevelInformation()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // Same pattern as ReadModeInformation: rows are loaded into a list before the
                // connection closes, then wrapped in a new ObservableCollection.
                List<tblStar> myCollection = dbConn.Table<tblStar>().ToList<tblStar>();

                ObservableCollection<tblStar> OClist = new ObservableCollection<tblStar>(myCollection);

                return OClist;
            }
        }

        /// <summary>
        /// Keeps the best result per level: Star and Score are each replaced only when the new
        /// value is larger as an integer. For example, stored Star "2" and Score "500" with new
        /// values "1" and "800" end as Star "2" and Score "800". Convert.ToInt32 throws
        /// FormatException on text that is not a number.
        /// </summary>
        public void UpdateLevelInfo(string levelNumber, string Star,string Score)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // Level is passed as a bound parameter, so the string is matched as a value rather
                // than inserted into the SQL text.
                var existingconact = dbConn.Query<tblStar>("select * from tblStar where Level = ?", levelNumber).FirstOrDefault();
                if (existingconact != null)
                {
                    // Reassigns the value the row was matched on, so Level itself does not change.
                    existingconact.Level = levelNumber;
                    if (Convert.ToInt32(existingconact.Star)<Convert.ToInt32(Star))
                    {
                        existingconact.Star = Star;
                    }

                    if(Convert.ToInt32(existingconact.Score) < Convert.ToInt32(Score))
                    {
                        existingconact.Score = Score;
                    }

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }

        /// <summary>
        /// Inserts one star row inside a transaction. Id is left to AutoIncrement.
        /// </summary>
        public void Insert(tblStar newcontact)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() =>
                {
                    dbConn.Insert(newcontact);
                });
            }
        }

        public void Insert(tblScore lastLevelCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() =>
                {
                    dbConn.Insert(lastLevelCoins);
                });
            }
        }

        /// <summary>
        /// Matches on the primary key Id, not on Level. Nothing happens when no row has that Id.
        /// </summary>
        public void DeleteLevelInfo(int Id)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblStar>("select * from tblStar where Id =" + Id).FirstOrDefault();
                if (existingconact != null)
                {
                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Delete(existingconact);
                    });
                }
            }
        }

        /// <summary>
        /// Removes every star row by dropping the table and creating it again from the current
        /// tblStar class. The score table is not touched.
        /// </summary>
        public void DeleteAllLevelInfo()
        {
            
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                dbConn.DropTable<tblStar>();
                dbConn.CreateTable<tblStar>();
                dbConn.Dispose();
                dbConn.Close();
            }
        }

        public void InsertMultipleRows(List<tblStar> newcontacts)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // Inserts all rows in one transaction, so an exception on any insert rolls back
                // the whole batch.
                dbConn.RunInTransaction(() =>
                {
                    dbConn.InsertAll(newcontacts);
                });
            }
        }


        /// <summary>
        /// Overwrites every value of the score row with the given values. GamePower1 to GamePower5
        /// map to Language, Launch, Music, Review and Sound, in the same order as power_number 0 to
        /// 4 in UpdatePowerInfo.
        /// </summary>
        public void UpdatePowerInfoFromServer(int id,string GamePower1, string GamePower2,
            string GamePower3, string GamePower4, string GamePower5,string TotalCoins,string MaxLevel)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingconact != null)
                {
                    existingconact.Level = MaxLevel;
                    existingconact.Language = GamePower1;
                    existingconact.Launch = GamePower2;
                    existingconact.Music = GamePower3;
                    existingconact.Review = GamePower4;
                    existingconact.Sound = GamePower5;

                    existingconact.TotalCoin = TotalCoins;
                }

                dbConn.RunInTransaction(() =>
                {
                    dbConn.Update(existingconact);
                });
            }
        }

        /// <summary>
        /// Writes the three setting values to row 1 only. Level, Launch, Language and TotalCoin
        /// keep their stored values.
        /// </summary>
        public void UpdateInfoFromServer(string SoundValue, string MusicValue, string ReviewStatus)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + 1).FirstOrDefault();
                if (existingconact != null)
                {
                    existingconact.Sound = SoundValue; ; 
                    existingconact.Music = MusicValue;
                    existingconact.Review = ReviewStatus;

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }

        /// <summary>
        /// Sets Level on row 2 only. Row 2 is the same row whose TotalCoin UpdatePowerInfo updates
        /// together with a power.
        /// </summary>
        public void UpdateLevelFromServer(string MaxMainLevel)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingconact = dbConn.Query<tblScore>("select * from tblScore where ID =" + 2).FirstOrDefault();
                if (existingconact != null)
                {
                    existingconact.Level = MaxMainLevel;

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingconact);
                    });
                }
            }
        }

       

    }

    /// <summary>
    /// Maps to a table named tblScore. Every non-key value is stored as text, so numeric values
    /// have to be parsed by whoever reads them.
    /// </summary>
    public class tblScore
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Level { get; set; }
        public string Sound { get; set; }
        public string Music { get; set; }
        public string Launch { get; set; }
        public string Review { get; set; }
        public string Language { get; set; }
        public string TotalCoin { get; set; }

        
        /// <summary>
        /// The parameterless constructor lets the SQLite library create instances when it loads
        /// rows.
        /// </summary>
        public tblScore()
        { }
        /// <summary>
        /// Defaults for a new progress row: Language is "-1" and every other setting and the coin
        /// count are "0".
        /// </summary>
        public tblScore(string _level)
        {
            Level = _level;
            Launch = "0";
            Music = "0";
            Sound = "0";
            Review = "0";
            Language = "-1";
            TotalCoin = "0";
        }

    }

    /// <summary>
    /// One row per level, holding the best star and score values as text. UpdateLevelInfo compares
    /// them as integers.
    /// </summary>
    public class tblStar
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Level { get; set; }
        public string Star { get; set; }
        public string Score { get; set; }

       
        public tblStar()
        { }
        public tblStar(string _level,string _star,string _score)
        {
            Level = _level;
            Star = _star;
            Score = _score;
        }
    }

}
