/*
 * Extends the EF Core context so that SaveChanges, while EnableAuditLog is on, turns each tracked
 * added, modified or deleted BaseModel entry into Audit rows before saving. The Audit rows and the
 * entity changes are then written by one base SaveChanges call. Entries that are themselves Audit
 * objects are skipped, so audit rows are never logged.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using Lib.Model;
using Microsoft.EntityFrameworkCore;

namespace Lib.DataAccess
{
    /// <summary>
    /// EF context over the blog entities; while EnableAuditLog is on, saving writes an Audit row per column of each added or deleted entity and per changed column of each modified one
    /// </summary>
    public class AuditDbContext : DbContext
    {
        public DbSet<BlogPost> BlogPosts { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<Audit> AuditLog { get; set; }

        public bool EnableAuditLog { get; set; } = true;

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Reads the connection string named "AuditDbContext" from the application config and
            // uses the Npgsql provider, so every instance goes to that one database.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["AuditDbContext"].ConnectionString);
        }

        public override int SaveChanges()
        {
            if (EnableAuditLog)
            {
                // EntityState orders Detached, Unchanged, Deleted, Modified, Added, so ">=
                // Deleted" keeps exactly the deleted, modified and added entries. ToList fixes the
                // set before Audit rows are added.
                var entries = ChangeTracker.Entries<BaseModel>()
                    .Where(e => !(e.Entity is Audit) && e.State >= EntityState.Deleted).ToList();
                foreach (var entry in entries)
                {
                    // Maps by name, so AuditState needs a member named like each of the three
                    // states, or Enum.Parse throws.
                    var state = (AuditState)Enum.Parse(typeof(AuditState), entry.State.ToString());
                    // Modified entries log only changed columns; added and deleted entries log
                    // every property.
                    foreach (var property in entry.Properties.Where(p => state != AuditState.Modified || p.IsModified))
                    {
                        AuditLog.Add(new Audit
                        {
                            UserID = Thread.CurrentPrincipal?.Identity?.Name,
                            AuditDateInUTC = DateTime.UtcNow,
                            AuditState = state,
                            TableName = entry.Metadata.GetTableName(),
                            RecordID = entry.Entity.Id.ToString(),
                            ColumnName = property.Metadata.Name,
                            OriginalValue = state == AuditState.Added ? null : property.OriginalValue?.ToString(),
                            NewValue = state == AuditState.Deleted ? null : property.CurrentValue?.ToString()
                        });
                    }
                }
            }
            return base.SaveChanges();
        }
    }
}
