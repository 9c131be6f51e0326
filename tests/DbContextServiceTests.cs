/*
 * Tests the schema and data behaviour of DbContextService against a real SQLite file. Each test
 * gets its own temporary working directory, so every test starts with no database and builds it
 * through Migrate. The tests check that the migration creates and removes the four tables, that
 * every column value survives a save and reload in a new context, and that the database refuses to
 * delete a user that a settings row still references.
 */
using System;
using System.IO;
using System.Linq;
using Anniversary.Services;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace Anniversary.Desktop.Tests {
    // All database tests stay in this class so that they run one after another: each one moves
    // the working directory, where DbContextService keeps Anniversary.db, to a fresh folder.
    public class DbContextServiceTests : IDisposable {
        /// <summary>
        /// These match the DbSet property names, because EF Core names each table after its
        /// property.
        /// </summary>
        private static readonly string[] Tables = { "CardDbSet", "CardContentDbSet", "UserDbSet", "UserSettingDbSet" };
        /// <summary>
        /// Captured before the constructor moves the working directory, so Dispose can restore it.
        /// </summary>
        private readonly string previousDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// Created during field initialisation, before the constructor body runs and switches into
        /// it.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public DbContextServiceTests() {
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose() {
            Directory.SetCurrentDirectory(previousDirectory);
            // Pooled SQLite connections can keep Anniversary.db open, which would make the
            // recursive delete below fail.
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private static string[] TableNames(DbContextService db) {
            // EF Core maps a scalar SqlQueryRaw result from a column named Value, hence the alias.
            return db.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table'").ToArray();
        }

        [Fact]
        public void InitialCreateAppliesAndReverts() {
            using var db = new DbContextService();
            db.Database.Migrate();
            // The four tables must be among the table names. Extra tables, such as the migrations
            // history table, are allowed.
            Assert.Subset(TableNames(db).ToHashSet(), Tables.ToHashSet());
            Assert.Equal(new[] { "20200824022701_InitialCreate" }, db.Database.GetAppliedMigrations());

            // The target "0" reverts every applied migration, so the four tables should be
            // dropped.
            db.GetService<IMigrator>().Migrate("0");
            Assert.Empty(TableNames(db).Intersect(Tables));
        }

        [Fact]
        public void RowsRoundTripWithTheSettingsUser() {
            // Alice is reachable only through s1, and s2 has no user, so both cases of the
            // optional reference are covered.
            var alice = new UserInformationModel { UserID = "u1", UserName = "Alice" };
            var settings = new[] {
                new UserSettingsModel { SettingsID = "s1", PrimaryColor = "#FF0000", SecondaryColor = "#00FF00", RegionCode = "en-US", FK_USERINFORMATION_ID = alice },
                new UserSettingsModel { SettingsID = "s2", PrimaryColor = "#000000", RegionCode = "zh-CN" }
            };
            var text = new CardTextInformationModel { CardTextID = "t1", Content = "Title", CustomForeground = "#111111", CustomBackground = "#EEEEEE", CustomFontSize = 24, CustomHorizontalAlignment = 1, CustomVerticalAlignment = 2 };
            // The title reference "t1" matches the saved text row, while "t2" has no row. This
            // saves because the card declares no relationship.
            var card = new CardInformationModel { CardGUID = "c1", CardLayoutMode = 2, CardTitleGUID = "t1", CardContentGUID = "t2", Base64String = "aGVsbG8=", IsAnniversary = true,
                SpecialDate = new DateTime(2020, 8, 24), CreateTime = new DateTime(2020, 8, 24, 10, 27, 1), DestoryTime = new DateTime(2030, 1, 1, 23, 59, 59) };
            using (var db = new DbContextService()) {
                db.Database.Migrate();
                // Adding the settings also starts tracking alice through s1's navigation, so she
                // is inserted without a call to UserDbSet.
                db.UserSettingDbSet.AddRange(settings);
                db.CardContentDbSet.Add(text);
                db.CardDbSet.Add(card);
                db.SaveChanges();
            }

            using (var db = new DbContextService()) {
                // Settings first, so that only Include can load their user: "s2" has none.
                Assert.Equivalent(settings, db.UserSettingDbSet.Include(s => s.FK_USERINFORMATION_ID).OrderBy(s => s.SettingsID).ToArray(), strict: true);
                // There is exactly one user row, which confirms that the graph insert did not
                // duplicate her.
                Assert.Equivalent(alice, db.UserDbSet.Single(), strict: true);
                Assert.Equivalent(text, db.CardContentDbSet.Single(), strict: true);
                // A strict comparison requires every DateTime, including the seconds, to come back
                // unchanged.
                Assert.Equivalent(card, db.CardDbSet.Single(), strict: true);
            }
        }

        [Fact]
        public void UserWithSettingsCannotBeDeleted() {
            using (var db = new DbContextService()) {
                db.Database.Migrate();
                var user = new UserInformationModel { UserID = "u1", UserName = "Alice" };
                // The user is inserted only by way of the settings row that references her.
                db.UserSettingDbSet.Add(new UserSettingsModel { SettingsID = "s1", FK_USERINFORMATION_ID = user });
                db.SaveChanges();
            }

            using (var db = new DbContextService()) {
                // This fresh context loads the user but not her settings, so EF cannot null the
                // reference itself, and the database constraint rejects the delete.
                db.UserDbSet.Remove(db.UserDbSet.Single());
                Assert.Throws<DbUpdateException>(() => db.SaveChanges());
            }
            // A third context confirms that the failed SaveChanges left the user row in place.
            using (var db = new DbContextService()) {
                Assert.Equal("u1", db.UserDbSet.Single().UserID);
            }
        }
    }
}
