/*
 * Base for each model here, giving every row a Guid primary key.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Lib.Model
{
    [DataContract]
    public class BaseModel
    {
        [Key]
        [DataMember]
        public Guid Id { get; set; }

    }
}
