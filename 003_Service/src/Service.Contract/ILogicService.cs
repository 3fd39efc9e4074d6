/*
 * WCF contract for the service: one operation saves a blog post and reports success, two return
 * lists of posts and categories.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Lib.Model;

namespace LogicService.Contract
{
    [ServiceContract]
    public interface ILogicService
    {
        [OperationContract]
        bool SetData(BlogPost post);

        [OperationContract]
        List<BlogPost> GetBlogPosts();

        [OperationContract]
        List<Category> GetAllCategories();
    }
}
