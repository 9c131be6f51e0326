/*
 * User row with a caller-supplied string key and a name.
 */
using System.ComponentModel.DataAnnotations;

namespace Anniversary.Services {
    public class UserInformationModel {
        [Key]
        public string UserID { get; set; }
        public string UserName { get; set; }
    }
}
