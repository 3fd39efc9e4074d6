/*
 * Reads a category name and post title from the console, saves a new blog post through the
 * MEF-composed WCF client, then prints every post title and category name the service returns.
 * Main must call DoImport before DoWork, because ProxyService stays null until composition fills
 * it.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using Lib.Model;

namespace ConsoleClient
{
    class Program
    {
        static void Main(string[] args)
        {
            var importer = new Importer();
            importer.DoImport();
            importer.DoWork();
        }

    }

    public class Importer
    {
        /// <summary>
        /// Lazy defers building the proxy until the first Value access, and the same instance then
        /// serves all three service calls.
        /// </summary>
        [Import] internal Lazy<LogicServiceClient> ProxyService;

        public void DoImport()
        {
            // Only this executable's assembly is scanned, so the import can be met only by an
            // export defined here, such as LogicServiceClient.
            var catalog = new AssemblyCatalog(Assembly.GetExecutingAssembly());
            var container = new CompositionContainer(catalog);
            // Satisfies the [Import] on this instance; composition fails if no matching export is
            // found.
            container.ComposeParts(this);
        }

        public void DoWork()
        {
            //Create an ID for your blog post to save
            Guid postId = Guid.NewGuid();
            //Create an ID for your new post category
            Guid categoryId = Guid.NewGuid();

            //Save new category and post
            Console.WriteLine("Enter Category of your blog post:");
            // Fresh Guids give the category and post new identities on every run.
            Category Category = new Category
            {
                Id = categoryId,
                Name = Console.ReadLine()
            };
            Console.WriteLine("Enter Title of your blog post:");
            BlogPost Post = new BlogPost
            {
                Id = postId,
                Title = Console.ReadLine(),
                Content = "Hello Universe!",
                PublishDate = new DateTime(2011, 1, 1),
                Category = Category
            };

            // The bool returned by the service picks which message is printed.
            var Result = ProxyService.Value.Invoke.SetData(Post);

            //If else expression that's used to display respective values according to bool on target client
            if (Result)
            {
                Console.WriteLine("Successfully Saved!!");
            }
            else
            {
                Console.WriteLine("Failed to save!");
            }

            //Load all posts to client
            Console.WriteLine("List of all post:");
            // Listing runs whether or not the save succeeded.
            var ListOfPosts = ProxyService.Value.Invoke.GetBlogPosts();
            foreach (var post in ListOfPosts)
            {
                Console.WriteLine(post.Title);
            }

            //Load all category to client
            Console.WriteLine("List of all category:");
            var ListOfCategories = ProxyService.Value.Invoke.GetAllCategories();
            foreach (var category in ListOfCategories)
            {
                Console.WriteLine(category.Name);
            }
            Console.WriteLine("Press any key to quit!");
            // Keeps the console window open until input arrives.
            Console.Read();
        }
    }
}
