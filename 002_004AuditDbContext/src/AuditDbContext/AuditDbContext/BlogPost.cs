/*
 * Maps blog posts and categories as a one-to-many pair: each row in BlogPosts holds a CategoryId
 * pointing to one row in Categories, and a category lists its posts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Lib.Model
{
    [Table("BlogPosts")]
    [DataContract]
    public class BlogPost : BaseModel
    {
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public DateTime PublishDate { get; set; }
        /// <summary>
        /// As a non-nullable Guid, every post must reference a category.
        /// </summary>
        [DataMember]
        [ForeignKey("Category")]
        public Guid CategoryId { get; set; }
        [DataMember]
        public Category Category { get; set; }
    }

    [Table("Categories")]
    [DataContract]
    public class Category : BaseModel
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ICollection<BlogPost> BlogPosts { get; set; }
    }
}
