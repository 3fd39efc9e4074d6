/*
 * Describes one audit entry saved in the AuditLog table: who made a change, when, the kind of
 * change, which table and record it hit, and optionally which column with its values before and
 * after. AuditState names the kind of change, and both types are data contracts so they can be
 * serialized.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lib.Model
{
    [Table("AuditLog")]
    [DataContract]
    public class Audit : BaseModel
    {
        /// <summary>
        /// Optional and capped at 50 characters, so an entry may have no user.
        /// </summary>
        [MaxLength(50)]
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        [Required]
        public DateTime AuditDateInUTC { get; set; }

        /// <summary>
        /// added, modified,delete
        /// </summary>
        [Required]
        [DataMember]
        public AuditState AuditState { get; set; }
        /// <summary>
        /// The Entity/Table name
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(100)]
        public string TableName { get; set; }
        /// <summary>
        /// primary Key from the table
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(100)]
        public string RecordID { get; set; }
        /// <summary>
        /// The table/entity property
        /// </summary>
        [DataMember]
        [MaxLength(100)]
        public string ColumnName { get; set; }
        /// <summary>
        /// Data before
        /// </summary>
        [DataMember]
        public string OriginalValue { get; set; }
        /// <summary>
        /// Data After
        /// </summary>
        [DataMember]
        public string NewValue { get; set; }
    }

    /// <summary>
    /// Values follow declaration order (Added 0, Modified 1, Deleted 2), so reordering members
    /// changes what already stored numbers mean.
    /// </summary>
    [DataContract]
    public enum AuditState
    {
        [EnumMember]
        Added,
        [EnumMember]
        Modified,
        [EnumMember]
        Deleted
    }
}
