/*
 * Entry point: builds one PCDMISStatisticsTransport and runs a single transfer, ignoring args.
 */
namespace DataPageStats
{
    class Program
    {
        static void Main(string[] args)
        {

            PCDMISStatisticsTransport PCDMISTransport = new PCDMISStatisticsTransport();
            PCDMISTransport.TransferStatistics();
        }
    }
}
