// Starts the stand-ins of the left pane and of the research service, for the example and for trying the library by hand.
namespace Telbeno.Lmo.StandIns
{
    using System;
    using System.Threading;

    using Telbeno.Lmo.Common;

    /// <summary>
    /// The program of the stand-ins.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts both stand-ins and runs until it is stopped.
        /// </summary>
        /// <param name="args">the name of the left pane's pipe</param>
        public static void Main(string[] args)
        {
            string pipeName = args.Length > 0 ? args[0] : "TelbenoLeftPane";
            string address = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("ServiceAddress");
            new LeftPaneStandIn(pipeName).Start();
            new ResearchServiceStandIn(address).Start();
            Console.WriteLine("Left pane stand-in on pipe {0}, research service stand-in at {1}", pipeName, address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
