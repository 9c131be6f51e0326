/*
 * Defines an Entity Framework Core migration that builds the first database schema of four tables
 * for card text, cards, users and user settings. Up creates them, and Down removes them again.
 * User settings are the only table linked to another, through a nullable foreign key to users.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Anniversary.Desktop.Migrations {
    public partial class InitialCreate : Migration {
        /// <summary>
        /// UserDbSet is created before UserSettingDbSet because the settings table's foreign key
        /// names it as the principal table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) {
            // The font size column is nullable so it can be left unset. Both alignment columns are
            // non-null ints, so each row must hold a value for them.
            migrationBuilder.CreateTable(
                name: "CardContentDbSet",
                columns: table => new {
                    CardTextID = table.Column<string>(nullable: false),
                    Content = table.Column<string>(nullable: true),
                    CustomForeground = table.Column<string>(nullable: true),
                    CustomBackground = table.Column<string>(nullable: true),
                    CustomFontSize = table.Column<int>(nullable: true),
                    CustomHorizontalAlignment = table.Column<int>(nullable: false),
                    CustomVerticalAlignment = table.Column<int>(nullable: false)
                },
                constraints: table => {
                    table.PrimaryKey("PK_CardContentDbSet", x => x.CardTextID);
                });

            // CardTitleGUID and CardContentGUID are plain nullable strings with no foreign key, so
            // the schema never checks that they match a CardContentDbSet row. All three DateTime
            // columns are non-null.
            migrationBuilder.CreateTable(
                name: "CardDbSet",
                columns: table => new {
                    CardGUID = table.Column<string>(nullable: false),
                    CardLayoutMode = table.Column<int>(nullable: false),
                    CardTitleGUID = table.Column<string>(nullable: true),
                    CardContentGUID = table.Column<string>(nullable: true),
                    Base64String = table.Column<string>(nullable: true),
                    IsAnniversary = table.Column<bool>(nullable: false),
                    SpecialDate = table.Column<DateTime>(nullable: false),
                    CreateTime = table.Column<DateTime>(nullable: false),
                    DestoryTime = table.Column<DateTime>(nullable: false)
                },
                constraints: table => {
                    table.PrimaryKey("PK_CardDbSet", x => x.CardGUID);
                });

            migrationBuilder.CreateTable(
                name: "UserDbSet",
                columns: table => new {
                    UserID = table.Column<string>(nullable: false),
                    UserName = table.Column<string>(nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_UserDbSet", x => x.UserID);
                });

            migrationBuilder.CreateTable(
                name: "UserSettingDbSet",
                columns: table => new {
                    SettingsID = table.Column<string>(nullable: false),
                    PrimaryColor = table.Column<string>(nullable: true),
                    SecondaryColor = table.Column<string>(nullable: true),
                    RegionCode = table.Column<string>(nullable: true),
                    FK_USERINFORMATION_IDUserID = table.Column<string>(nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_UserSettingDbSet", x => x.SettingsID);
                    // Restrict makes the database refuse to delete a user while a settings row
                    // still points at it. Because the column is nullable, a settings row can also
                    // exist with no user.
                    table.ForeignKey(
                        name: "FK_UserSettingDbSet_UserDbSet_FK_USERINFORMATION_IDUserID",
                        column: x => x.FK_USERINFORMATION_IDUserID,
                        principalTable: "UserDbSet",
                        principalColumn: "UserID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Indexes the foreign key column to speed up finding a user's settings and the
            // Restrict check when a user is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_UserSettingDbSet_FK_USERINFORMATION_IDUserID",
                table: "UserSettingDbSet",
                column: "FK_USERINFORMATION_IDUserID");
        }

        /// <summary>
        /// Drops every table that Up created.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder) {
            migrationBuilder.DropTable(
                name: "CardContentDbSet");

            migrationBuilder.DropTable(
                name: "CardDbSet");

            // Settings are dropped before users so the foreign key never blocks dropping
            // UserDbSet.
            migrationBuilder.DropTable(
                name: "UserSettingDbSet");

            migrationBuilder.DropTable(
                name: "UserDbSet");
        }
    }
}
