/*
 * Generic repository over a shared DbContext: Add only stages the entity, so nothing is written
 * until the owner saves, and Find returns the set itself.
 */
using System.Collections.Generic;
using Lib.DataAccess.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace Lib.DataAccess
{
    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly DbContext _context;

        public Repository(DbContext context)
        {
            _context = context;
        }

        public void Add(T entity) => _context.Set<T>().Add(entity);

        public IEnumerable<T> Find() => _context.Set<T>();
    }
}
