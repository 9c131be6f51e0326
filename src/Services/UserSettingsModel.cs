/*
 * Settings row with colours, a region code and a user reference.
 */
using System.ComponentModel.DataAnnotations;

namespace Anniversary.Services {
    public class UserSettingsModel {
        [Key]
        public string SettingsID { get; set; }
        public string PrimaryColor { get; set; }
        public string SecondaryColor { get; set; }
        public string RegionCode { get; set; }
        /// <summary>
        /// This can be null; the tests save one settings row without a user.
        /// </summary>
        public UserInformationModel FK_USERINFORMATION_ID { get; set; }
    }
}
