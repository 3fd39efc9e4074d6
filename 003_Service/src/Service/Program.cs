/*
 * Console host that stores its base directory in Settings, creates the database schema if absent,
 * then serves LogicService until Enter is read.
 */
using System;
using System.ServiceModel;
using Lib.DataAccess;
using Lib.Global;

namespace LogicService
{
    class Program
    {
        static void Main(string[] args)
        {
            Settings.DirectoryPath = AppDomain.CurrentDomain.BaseDirectory;
            using (var context = new AuditDbContext())
            {
                context.Database.EnsureCreated();
            }
            using (var host = new ServiceHost(typeof(LogicService)))
            {
                host.Open();
                // ConsoleClientTests waits for "running" in this line before starting the client.
                Console.WriteLine("LogicService is running; press Enter to stop.");
                // An empty line on standard input ends this read and closes the host.
                Console.ReadLine();
            }
        }
    }
}
