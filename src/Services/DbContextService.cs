/*
 * EF Core context exposing four tables, named after their DbSet properties, stored in one SQLite
 * file.
 */
using Microsoft.EntityFrameworkCore;

namespace Anniversary.Services {
    public class DbContextService : DbContext {
        public DbSet<CardInformationModel> CardDbSet { get; set; }
        public DbSet<CardTextInformationModel> CardContentDbSet { get; set; }
        public DbSet<UserInformationModel> UserDbSet { get; set; }
        public DbSet<UserSettingsModel> UserSettingDbSet { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) {
            // The path is relative, so the file lands in whatever the current working directory
            // is.
            optionsBuilder.UseSqlite("Data Source=Anniversary.db");
        }
    }
}
