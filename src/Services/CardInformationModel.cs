/*
 * Card row mapped by EF Core, keyed by a caller-supplied string, holding a layout mode, text
 * references, a Base64 payload and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Anniversary.Services {
    public class CardInformationModel {
        [Key]
        public string CardGUID { get; set; }
        public int CardLayoutMode { get; set; }
        /// <summary>
        /// A plain string rather than a navigation, so no foreign key checks it.
        /// </summary>
        public string CardTitleGUID { get; set; }
        public string CardContentGUID { get; set; }
        public string Base64String { get; set; }
        public bool IsAnniversary { get; set; }
        public DateTime SpecialDate { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime DestoryTime { get; set; }
    }
}
