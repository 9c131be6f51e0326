/*
 * Text row keyed by a caller-supplied string, holding content plus colour, size and alignment
 * values.
 */
using System.ComponentModel.DataAnnotations;

namespace Anniversary.Services {
    public class CardTextInformationModel {
        [Key]
        public string CardTextID { get; set; }
        public string Content { get; set; }
        public string CustomForeground { get; set; }
        public string CustomBackground { get; set; }
        /// <summary>
        /// Nullable, so a row may have no size, while the two alignments are required ints.
        /// </summary>
        public int? CustomFontSize { get; set; }
        public int CustomHorizontalAlignment { get; set; }
        public int CustomVerticalAlignment { get; set; }
    }
}
