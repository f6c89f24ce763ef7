using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

/// <summary>
/// Does a web server's part for one request: makes the ASP.NET application domain over example/ and
/// processes the page and query given on the command line, writing the response to the console.
/// </summary>
public class Host : MarshalByRefObject
{
    public static void Main(string[] args)
    {
        string site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")) + "/";
        Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
        host.Process(args[0], args.Length > 1 ? args[1] : "");
    }

    public void Process(string page, string query)
    {
        HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, Console.Out));
        Console.Out.WriteLine();
    }
}
