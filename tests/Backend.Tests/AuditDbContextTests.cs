/*
 * Integration tests that save through AuditDbContext against its configured database and read
 * Audit rows back by record id to check what was logged on add, modify and delete. Test
 * parallelization is turned off for the whole assembly, so these tests and the console-client
 * test, which share that database, run one at a time.
 */
using System;
using System.Linq;
using Lib.DataAccess;
using Lib.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    public class AuditDbContextTests
    {
        /// <summary>
        /// Runs before each test and creates the schema only if the database is missing.
        /// </summary>
        public AuditDbContextTests()
        {
            using (var context = new AuditDbContext())
            {
                context.Database.EnsureCreated();
            }
        }

        /// <summary>
        /// Fresh Guids keep rows from earlier runs out of each lookup by RecordID.
        /// </summary>
        private static BlogPost NewPost(string title)
        {
            return new BlogPost
            {
                Id = Guid.NewGuid(),
                Title = title,
                PublishDate = new DateTime(2011, 1, 1),
                Category = new Category { Id = Guid.NewGuid(), Name = "Audited" }
            };
        }

        private static Audit[] AuditRows(Guid recordId)
        {
            using (var context = new AuditDbContext())
            {
                // RecordID holds Id.ToString(), so the lookup compares the same string form.
                return context.AuditLog.Where(a => a.RecordID == recordId.ToString()).ToArray();
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SavingThroughUnitOfWorkAuditsEachColumnOnlyWhileAuditLogIsOn(bool enableAuditLog)
        {
            var post = NewPost("Audited post");
            using (var unitOfWork = new UnitOfWork())
            {
                // SaveChanges reads the flag at save time, so it must be set before Commit.
                unitOfWork.EnableAuditLog = enableAuditLog;
                unitOfWork.GetRepository<BlogPost>().Add(post);
                unitOfWork.Commit();
            }

            var postRows = AuditRows(post.Id);
            var categoryRows = AuditRows(post.Category.Id);
            if (enableAuditLog)
            {
                Assert.All(postRows, a => Assert.Equal(AuditState.Added, a.AuditState));
                Assert.Contains(postRows, a => a.TableName == "BlogPosts" && a.ColumnName == "Title" && a.NewValue == "Audited post");
                Assert.Contains(categoryRows, a => a.TableName == "Categories" && a.ColumnName == "Name" && a.NewValue == "Audited");
            }
            else
            {
                Assert.Empty(postRows);
                Assert.Empty(categoryRows);
            }
        }

        [Fact]
        public void ModifyingAuditsOnlyChangedColumnsAndDeletingAuditsEveryColumn()
        {
            var post = NewPost("Before");
            // The first save runs with auditing off, so the insert leaves no Added rows and only
            // the later modify and delete are logged.
            using (var context = new AuditDbContext { EnableAuditLog = false })
            {
                context.BlogPosts.Add(post);
                context.SaveChanges();
                context.EnableAuditLog = true;
                post.Title = "After";
                // Only Title changed, so exactly one Modified row is expected: Title, "Before" to
                // "After".
                context.SaveChanges();
                context.BlogPosts.Remove(post);
                context.SaveChanges();
            }

            var rows = AuditRows(post.Id);
            var modified = Assert.Single(rows, a => a.AuditState == AuditState.Modified);
            Assert.Equal(new[] { "Title", "Before", "After" }, new[] { modified.ColumnName, modified.OriginalValue, modified.NewValue });
            var deleted = rows.Where(a => a.AuditState == AuditState.Deleted).ToArray();
            // Deleted rows carry the last saved value as OriginalValue and a null NewValue; the
            // key column Id is logged too.
            Assert.Contains(deleted, a => a.ColumnName == "Title" && a.OriginalValue == "After" && a.NewValue == null);
            Assert.Contains(deleted, a => a.ColumnName == "Id");
        }
    }
}
