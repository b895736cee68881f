using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;


namespace PersonsService
{
    /// <summary>
    /// Starts the service: a WebServiceHost for PersonsService on the base address in App.config,
    /// one PersonsService object per call, running until the process is stopped.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            WebServiceHost host = new WebServiceHost(typeof(PersonsService), new Uri(ConfigurationManager.AppSettings["BaseAddress"]));
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            host.Open();
            Console.WriteLine("PersonsService listening on " + ConfigurationManager.AppSettings["BaseAddress"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
