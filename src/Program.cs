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
            string baseAddress = ConfigurationManager.AppSettings["BaseAddress"];
            WebServiceHost host = new WebServiceHost(typeof(PersonsService), new Uri(baseAddress));
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            host.Open();
            Console.WriteLine("PersonsService listening on " + baseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
