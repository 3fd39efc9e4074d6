/*
 * Contracts for a disposable unit of work that hands out per-type repositories, switches auditing,
 * opens a transaction and commits staged changes.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Storage;

namespace Lib.DataAccess.Interfaces
{
    public interface IUnitOfWork : IDisposable
    {
        bool EnableAuditLog { get; set; }

        IDbContextTransaction BeginTransaction();

        IRepository<T> GetRepository<T>() where T : class;

        int Commit();
    }

    public interface IRepository<T> where T : class
    {
        void Add(T entity);

        IEnumerable<T> Find();
    }
}
