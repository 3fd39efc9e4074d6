/*
 * WCF service that adds blog posts inside a transaction and reads all posts or all categories,
 * each method opening and disposing a unit of work from an imported lazy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogicService.Contract;
using Lib.DataAccess.Interfaces;
using Lib.Model;
using System.ComponentModel.Composition;
using Lib.Global;
using System.ServiceModel;

namespace LogicService
{
    [ComposableBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class LogicService: ILogicService
    {
        [Import]
        private Lazy<IUnitOfWork> _unitOfWork;

        public bool SetData(BlogPost post)
        {
            using (var client = _unitOfWork.Value)
            {
                client.EnableAuditLog = false;

                using (var trans = client.BeginTransaction())
                {
                    try
                    {
                        var repo = client.GetRepository<BlogPost>();

                        repo.Add(post);
                        // The affected count comes from this save, and the transaction commits
                        // only after it succeeds.
                        int affected = client.Commit();
                        trans.Commit();
                        return affected > 0;
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        // The rollback runs first, then the same exception propagates to the
                        // caller.
                        throw;
                    }
                }
            }
            
        }

        public List<BlogPost> GetBlogPosts()
        {
            using (var client = _unitOfWork.Value)
            {
                var repo = client.GetRepository<BlogPost>();
                
                // ToList runs the query before the using block disposes the unit of work.
                return repo.Find().ToList();
            }
        }
        public List<Category> GetAllCategories()
        {
            using (var client = _unitOfWork.Value)
            {
                var repo = client.GetRepository<Category>();
                return repo.Find().ToList();
            }
        }
    }
}
