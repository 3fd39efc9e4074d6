/*
 * MEF-exported unit of work that owns one AuditDbContext; each repository it hands out stages into
 * that context, and Commit saves everything through the audited SaveChanges. NonShared gives every
 * importer its own instance and context.
 */
using System.ComponentModel.Composition;
using Lib.DataAccess.Interfaces;
using Microsoft.EntityFrameworkCore.Storage;

namespace Lib.DataAccess
{
    [Export(typeof(IUnitOfWork))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UnitOfWork : IUnitOfWork
    {
        private readonly AuditDbContext _context = new AuditDbContext();

        public bool EnableAuditLog
        {
            get => _context.EnableAuditLog;
            set => _context.EnableAuditLog = value;
        }

        /// <summary>
        /// The transaction belongs to the shared context, so Commits made before it ends run inside
        /// it.
        /// </summary>
        public IDbContextTransaction BeginTransaction() => _context.Database.BeginTransaction();

        public IRepository<T> GetRepository<T>() where T : class => new Repository<T>(_context);

        public int Commit() => _context.SaveChanges();

        public void Dispose() => _context.Dispose();
    }
}
